/*
 * Holds the saved state of one car: an unlock status, an N2O status and upgrade levels for engine,
 * N2O, tyres, HP and oil, all ints defaulting to zero. CarControl reads engineLevel and tyreLevel
 * to scale its speed figures.
 */
using UnityEngine;

public class CarModel
{
    /// <summary>
    /// The parameterless constructor lets JsonMapper.ToObject in GameData.Get rebuild the object
    /// from stored JSON.
    /// </summary>
    public CarModel()
    { }

    public CarModel(int status, int n2oStatus = 0, int engineLevel = 0, int n2oLevel = 0, int tyreLevel = 0, int hpLevel = 0, int oilLevel = 0)
    {
        this.status = status;
        this.n2oStatus = n2oStatus;
        this.engineLevel = engineLevel;
        this.n2oLevel = n2oLevel;
        this.tyreLevel = tyreLevel;
        this.hpLevel = hpLevel;
        this.oilLevel = oilLevel;
    }

    public int status
    {
        get;
        set;
    }

    public int n2oStatus
    {
        get;
        set;
    }

    public int engineLevel
    {
        get;
        set;
    }

    public int n2oLevel
    {
        get;
        set;
    }

    public int tyreLevel
    {
        get;
        set;
    }

    public int hpLevel
    {
        get;
        set;
    }

    public int oilLevel
    {
        get;
        set;
    }
}
