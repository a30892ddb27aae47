/*
 * Raises difficulty on a timer, first after 30 seconds and then every Constant.CAR_DENSITY_TIME
 * seconds.
 */
using UnityEngine; 
public class DifficultyManger : MonoBehaviour 
{ 
  float levelUpTime = 30f; 
  
  void Start () 
  { 
  } 
  
  void Update () 
  { 
    levelUpTime -= Time.deltaTime; 
    if (levelUpTime < 0) 
    { 
      levelUpTime = Constant.CAR_DENSITY_TIME; 
      LevelUp(); 
    } 
  } 
  
  void LevelUp() 
  { 
    // Car count rises to at most 30 and never in Casual mode, while turn difficulty rises to at
    // most 15 in every mode.
    if (GlobalVariable.currentModel != GameModel.Casual && GlobalVariable.carCountLevel < 30) 
    { 
      GlobalVariable.carCountLevel++; 
    } 
    if (GlobalVariable.carTurnDifficultyLevel < 15) 
    { 
      GlobalVariable.carTurnDifficultyLevel++; 
    } 
  } 
} 
