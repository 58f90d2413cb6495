/*
 * Holds game progress in static fields, which keep their values across scene loads for the whole
 * session, and copies them to and from PlayerPrefs under fixed keys.
 */
using UnityEngine;

public class Persistent
{

    public static int MasterSceneIndex;
    public static int Karma;
    public static int Suspeitas;
    public static int Documentos;
    public static int AptoBiaCadernos;
    public static int AptoBiaDiario;
    public static int AptoBiaEnvelope;
    
    public static void NewGame()
    {
        // Resets all seven values to zero without touching PlayerPrefs.
        Karma = 0;
        Suspeitas = 0;
        MasterSceneIndex = 0;
        Documentos = 0;
        AptoBiaCadernos = 0;
        AptoBiaDiario = 0;
        AptoBiaEnvelope = 0;
    }

    
    public static void SaveGame()
    {
        PlayerPrefs.SetInt("KarmaValue", Karma);
        PlayerPrefs.SetInt("SuspeitasValue", Suspeitas);
        // MasterSceneIndex is stored under "MasterIndexValue", and LoadGame must read the same key
        // names.
        PlayerPrefs.SetInt("MasterIndexValue", MasterSceneIndex);
        PlayerPrefs.SetInt("DocumentosValue", Documentos);
        PlayerPrefs.SetInt("AptoBiaCadernosValue", AptoBiaCadernos);
        PlayerPrefs.SetInt("AptoBiaDiarioValue", AptoBiaDiario);
        PlayerPrefs.SetInt("AptoBiaEnvelopeValue", AptoBiaEnvelope);
    }

    public static void LoadGame()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a device with no save this gives
        // the same values as NewGame.
        Karma = PlayerPrefs.GetInt("KarmaValue");
        Suspeitas = PlayerPrefs.GetInt("SuspeitasValue");
        MasterSceneIndex = PlayerPrefs.GetInt("MasterIndexValue");
        Documentos = PlayerPrefs.GetInt("DocumentosValue");
        AptoBiaCadernos = PlayerPrefs.GetInt("AptoBiaCadernosValue");
        AptoBiaDiario = PlayerPrefs.GetInt("AptoBiaDiarioValue");
        AptoBiaEnvelope = PlayerPrefs.GetInt("AptoBiaEnvelopeValue");
    }
}
