/*
 * Keeps a stack of back handlers, newest first: Back runs only the top one, or removes it if its
 * Target is null, and returns whether any handler was waiting.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BackEvent
{
  static List<Action> listBack = new List<Action>(); 
  
  public static void Register(Action action) 
  { 
    if (listBack.Contains(action)) 
    { 
      listBack.Remove(action); 
    } 
    // Registering a handler again moves it to the front instead of adding a second copy.
    listBack.Insert(0, action); 
  } 
  
  public static void UnRegister(Action action) 
  { 
    if (listBack.Contains(action)) 
    { 
      listBack.Remove(action); 
    } 
  } 
  
  public static bool Back() 
  { 
    if (listBack.Count > 0) 
    { 
      // A delegate with no target, such as a static method, is removed instead of called, and Back
      // still returns true.
      if (listBack[0].Target == null) 
      { 
        listBack.RemoveAt(0); 
      } 
      else 
      { 
        listBack[0](); 
      } 
      return true; 
    } 
    return false; 
  } 
  
  public static void Clear() 
  { 
    listBack.Clear(); 
  } 
} 
