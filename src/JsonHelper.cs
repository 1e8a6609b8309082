/*
 * Lets JsonUtility handle lists and arrays, which it cannot read or write as top-level JSON, by
 * wrapping them in a serializable object. The list methods use a wrapper object with a list field.
 * FromJson takes a bare JSON array and wraps it in an Items object itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class JsonHelper {

    [System.Serializable]
    private class WrapperList<T>
    {
        public List<T> list;
    }

    public static List<T> ListFromJson<T>(string json)
    {
        WrapperList<T> wrapper = JsonUtility.FromJson<WrapperList<T>>(json);

        return wrapper.list;
    }

    public static string ToJson<T> (List<T> list)
    { 
        return JsonUtility.ToJson (new WrapperList <T> {list = list});
    }

    public static T[] FromJson<T>(string json) {
        // Example: [1,2] is parsed as {"Items": [1,2]}.
        string newJson = "{ \"Items\": " + json + "}";  
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array) {

        return JsonUtility.ToJson(new Wrapper<T> { Items = array });
    }

    [System.Serializable]
    private class Wrapper<T> {
        public T[] Items;
    }
}
