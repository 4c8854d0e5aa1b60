/*
 * Per-scene player state, mirrored from GlobalControl's shared Data. Start copies in keys, health,
 * jackpot, level and the tutorial flag, and the coin count starts at the saved jackpot. The Save
 * methods copy chosen parts back, and initLevel resets health to 3 and keys and coins to 0 while
 * keeping the level. Nothing here writes to disk; that happens through GlobalControl.SaveData. The
 * dontMove, isFall and dead flags pass state between movement, pause and death handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerState : MonoBehaviour
{
    public CharacterBehavior behavior;
    public Panel panel;
    private int keysAmount;
    private int coinsAmount;
    private int healthPoint;
    private int jackpot;
    private int level;
    private bool tutoPass;
    private bool dontMove;
    private bool isFall;
    private bool dead;

    void Start()
    {
        keysAmount = GlobalControl.Instance.LocalCopyOfData.keysAmount;
        // Goes through setHealthPoint so the panel shows the loaded health from the first frame.
        setHealthPoint(GlobalControl.Instance.LocalCopyOfData.healthPoint);
        jackpot = GlobalControl.Instance.LocalCopyOfData.jackpot;
        coinsAmount = jackpot;
        level = GlobalControl.Instance.LocalCopyOfData.level;
        tutoPass = GlobalControl.Instance.LocalCopyOfData.tutoPass;
        dontMove = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SavePlayer()
    {
        GlobalControl.Instance.LocalCopyOfData.healthPoint = healthPoint;
        GlobalControl.Instance.LocalCopyOfData.keysAmount = keysAmount;
        GlobalControl.Instance.LocalCopyOfData.coinsAmount = coinsAmount;
        GlobalControl.Instance.LocalCopyOfData.level = level;
    }

    /// <summary>
    /// Same as SavePlayer, but the stored key count is left unchanged.
    /// </summary>
    public void SaveLevel()
    {
        GlobalControl.Instance.LocalCopyOfData.healthPoint = healthPoint;
        GlobalControl.Instance.LocalCopyOfData.coinsAmount = coinsAmount;
        GlobalControl.Instance.LocalCopyOfData.level = level;
    }

    /// <summary>
    /// Stores the current coin count as the jackpot that the next PlayerState starts from.
    /// </summary>
    public void SaveJackpot()
    {
        GlobalControl.Instance.LocalCopyOfData.jackpot = coinsAmount;
    }
    
    public void SaveTuto(bool t)
    {
        GlobalControl.Instance.LocalCopyOfData.tutoPass = t;
    }
    public void initLevel()
    {
        GlobalControl.Instance.LocalCopyOfData.healthPoint = 3;
        GlobalControl.Instance.LocalCopyOfData.keysAmount = 0;
        GlobalControl.Instance.LocalCopyOfData.coinsAmount = 0;
        GlobalControl.Instance.LocalCopyOfData.level = level;
    }

    public int getHealthPoint()
    {
        return healthPoint;
    }
    /// <summary>
    /// Sets the value and redraws the health panel; loadHealthPoint only sets the value.
    /// </summary>
    public void setHealthPoint(int point)
    {
        loadHealthPoint(point);
        panel.display(healthPoint);
        
    }
    public void loadHealthPoint(int point)
    {
        healthPoint = point;
        Debug.Log("Health Point : " + healthPoint);
    }

    public int getKeysAmount()
    {
        return keysAmount;
    }
    public void setKeysAmount(int k)
    {
        keysAmount = k;
    }

    public int getCoinsAmount()
    {
        return coinsAmount;
    }
    public void setCoinsAmount(int c)
    {
        coinsAmount = c;
    }

    public int getJackpot()
    {
        return jackpot;
    }

    public bool getDontMove()
    {
        return dontMove;
    }

    public void setDontMove(bool m)
    {
        dontMove = m;
    }

    public void setIsFall(bool f)
    {
        isFall = f;
    }
    public bool getIsFall()
    {
        return isFall;
    }

    public int getLevel()
    {
        return level;
    }

    public void setLevel(int l)
    {
        level = l;
    }

    public void setDead(bool t)
    {
        dead = t;
    }

    public bool getDead()
    {
        return dead;
    }
}
