/*
 * Singleton that survives scene changes and holds the shared Data record and volume settings; any
 * second copy that wakes up destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GlobalControl : MonoBehaviour
{
    public static GlobalControl Instance;
    public Data LocalCopyOfData = new Data();
    public float themeVolume = 1;
    public float interactionVolume = 1;
    public bool controlVolume = false;
    
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    
    public void Start() {}

    public void SaveData()
    {
        if (!Directory.Exists("Saves"))
        {
            Directory.CreateDirectory("Saves");
        }
        // The save is JSON despite the file name, and the path is relative to the working
        // directory.
        File.WriteAllText("Saves/save.binary", JsonUtility.ToJson(LocalCopyOfData));
    }

    public void LoadData()
    {
        // The save file must already exist; File.ReadAllText throws otherwise.
        string json = File.ReadAllText("Saves/save.binary");
        LocalCopyOfData = JsonUtility.FromJson<Data>(json);
    }
}
