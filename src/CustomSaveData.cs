/*
 * Holds the game's save data and keeps a local save file and a Steam cloud copy, both under the
 * key "Save", in step. OverAllSaveData bundles the game and default parts and runs SDInstall on
 * each in turn. CustomSaveData_Script is reached through the static staticsd, which another script
 * assigns. It calls SDLoad first and SDInstall after that, so install runs on whatever data the
 * load put in place.
 */
using UnityEngine;

[System.Serializable]
public class OverAllSaveData : ISDInstall
{
    public GameSaveData GameSD;
    public DefaultSaveData DefaultSD;
    public void SDInstall()
    {
        GameSD.SDInstall();
        DefaultSD.SDInstall();
    }
}

public class CustomSaveData_Script : MonoBehaviour
{
    public static CustomSaveData_Script staticsd;
    public OverAllSaveData OverAllSD;
    public void SDInstall()
    {
        // Forwards to OverAllSaveData, which installs GameSD and then DefaultSD.
        OverAllSD.SDInstall();
    }
    //存档
    public void SDSave()
    {
        OverAllSD.ToSaveFile("Save");
        // The same object is sent to the cloud as JSON, so both copies hold the same content after
        // a save.
        SteamController_Script.CloudFileWriteAsync($"Save", OverAllSD.ToJson());
    }
    //读档
    public void SDLoad()
    {
        //如果云端存在存档就以云端为主
        if (SteamController_Script.CloudFileExists($"Save"))
        {
            string E = SteamController_Script.CloudFileRead($"Save");
            if(E != null && E != "")
            {
                // A blank or unparsable cloud string leaves the current OverAllSD untouched.
                OverAllSaveData tempsd = E.JsonToClass<OverAllSaveData>();
                if (tempsd != null)
                {
                    OverAllSD = tempsd;
                    // The local file is only checked for non-null here, not read into OverAllSD.
                    // It is overwritten with the cloud data only when it already loads.
                    if (OverAllSD.FromSaveFile<OverAllSaveData>("Save") != null)
                    {
                        OverAllSD.ToSaveFile("Save");
                    }
                }

            }

        }
        else
        {
            if (OverAllSD.FromSaveFile<OverAllSaveData>("Save") != null)
            {
                // Reads the local file a second time and keeps that result, then pushes it to the
                // cloud so the cloud copy exists from now on.
                OverAllSD = OverAllSD.FromSaveFile<OverAllSaveData>("Save");
                SteamController_Script.CloudFileWriteAsync($"Save", OverAllSD.ToJson());
            }


        }

    }
}
