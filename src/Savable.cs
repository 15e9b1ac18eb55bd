/*
 * Serializable save records. Savable stores an object's position and rotation as separate floats,
 * along with its ID, inventory items and fixed-object data.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Savable
{
    public float PosX { get; set; }
    public float PosY { get; set; }
    public float PosZ { get; set; }
    public float RotX { get; set; }
    public float RotY { get; set; }
    public float RotZ { get; set; }

    public int ID { get; set; }

    public List<SavableInvItem> itensInv { get; set; }

    public bool FixObject { get; set; }

    public string FixID { get; set; }
}

[System.Serializable]
public class SavableInvItem
{
    public string Name { get; set; }
    public int Amount { get; set; }
    /// <summary>
    /// Null when the item has no durability value. The constructor defaults it to null.
    /// </summary>
    public float? Durability { get; set; }

    public SavableInvItem(string name, int amount, float? durability = null)
    {
        this.Name = name;
        this.Amount = amount;
        this.Durability = durability;
    }
}
