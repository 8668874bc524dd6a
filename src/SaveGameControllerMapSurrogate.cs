/*
 * Serialization surrogate for SaveGameControllerMapData. It writes the data's string dictionary as
 * two parallel string lists under fixed names and rebuilds the dictionary from them when reading.
 * The key at index i pairs with the value at index i.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;


public class SaveGameControllerMapSurrogate : SurrogateBase
{

    /// <summary>
    /// The lists are static, so every instance shares them and they are reused across calls. Each
    /// write clears them first.
    /// </summary>
    private static List<string> controllerMapKeyList;
    private static List<string> controllerMapDataList;

    private string controllerMapKeyListName = "controllerMapKeys";
    private string controllerMapDataListName = "controllerMapData";

    public SaveGameControllerMapSurrogate() : base()
    {
        if (controllerMapKeyList == null)
        {
            controllerMapKeyList = new List<string>(8);
        }

        if (controllerMapDataList == null)
        {
            controllerMapDataList = new List<string>(8);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {

        SaveGameControllerMapData gameControllerMapData = (SaveGameControllerMapData)obj;


        // Clearing drops the entries of any earlier write before this object's entries are added.
        controllerMapKeyList.Clear();
        controllerMapDataList.Clear();

        foreach (KeyValuePair<string, string> entry in gameControllerMapData.container)
        {
            controllerMapKeyList.Add(entry.Key);
            controllerMapDataList.Add(entry.Value);
        }


        info.AddValue(controllerMapKeyListName, controllerMapKeyList, typeof(List<string>));
        info.AddValue(controllerMapDataListName, controllerMapDataList, typeof(List<string>));
    }


    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        SaveGameControllerMapData gameControllerMappingDataData = (SaveGameControllerMapData)obj;

        // A new dictionary replaces whatever the object held. A repeated key in the stored list
        // makes Dictionary.Add throw.
        gameControllerMappingDataData.container = new Dictionary<string, string>();


        List<string> tempControllerMapKeyList = (List<string>)info.GetValue(controllerMapKeyListName, typeof(List<string>));
        List<string> tempControllerMapDataList = (List<string>)info.GetValue(controllerMapDataListName, typeof(List<string>));

        //Populate container with stored data
        for (int i = 0; i < tempControllerMapKeyList.Count; i++)
        {
            // This relies on both lists having the same length. A shorter data list makes the
            // indexer throw.
            gameControllerMappingDataData.container.Add(tempControllerMapKeyList[i], tempControllerMapDataList[i]);
        }


        return gameControllerMappingDataData;
    }
}
