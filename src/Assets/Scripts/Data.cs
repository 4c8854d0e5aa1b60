/*
 * Serializable save record, kept in GlobalControl and written as JSON.
 */
using UnityEngine;

[System.Serializable]
public class Data 
{
    public int healthPoint = 3;
    public int keysAmount;
    public int coinsAmount;
    public int jackpot;
    public int level;
    public bool tutoPass;
}
