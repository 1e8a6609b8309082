/*
 * Persists objects as XML files under Application.persistentDataPath: SaveData serializes a T,
 * LoadData reads one back, and GenerateFileFromBase seeds a file from a Resources text asset once.
 * LoadData and GenerateFileFromBase append .xml to the given name, while SaveData uses the name
 * exactly as passed.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

public class DataHandle : Singleton<DataHandle>

{
    // Use this for initialization
    void Start()
    {
    }

    public  void SaveData<T>(string fileName, T saveContent) 
    {
        string _destinationnPath = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(_destinationnPath))
        {
            Debug.Log("" + _destinationnPath + " already exists.(Savefile)");
        }
        else
        {
			Debug.Log (_destinationnPath);
            StreamWriter _file = File.CreateText(_destinationnPath);
            Debug.Log("File not exists, create one");
            _file.Close();
        }

        // FileMode.Create truncates any existing file, so each save fully replaces the previous
        // contents, and the empty file made above is simply overwritten.
        using (FileStream stream = new FileStream(_destinationnPath, FileMode.Create))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.Serialize (stream, saveContent);
			Debug.Log ("save");

            stream.Close();
        }

    }

    public  T LoadData<T>(string fileName)
    {
        string _destinationnPath = Application.persistentDataPath + "/" + fileName+".xml";
		XmlSerializer serializer = new XmlSerializer(typeof(T));
        // A missing file is created empty so FileMode.Open below finds it; an empty file loads as
        // default(T).
        if (!File.Exists(_destinationnPath))
        {
            Debug.Log("" + _destinationnPath + " file not exists.(loadfile)");
            StreamWriter _file = File.CreateText(_destinationnPath);
            Debug.Log("File not exists, create one");
            _file.Close();
        }


        using (FileStream stream = new FileStream(_destinationnPath, FileMode.Open))
        {
            if (stream.Length == 0)
                return default(T);
            // DTDs are prohibited and no resolver is set, so a DTD in the file throws and no
            // external resource is fetched; malformed XML also throws to the caller.
            XmlReaderSettings _settings = new XmlReaderSettings();
            _settings.DtdProcessing = DtdProcessing.Prohibit;
            _settings.XmlResolver = null;
            T _temp;
            using (XmlReader _reader = XmlReader.Create(stream, _settings))
            {
                _temp =(T)serializer.Deserialize (_reader);
            }

            stream.Close();
            Debug.Log("load finish");
			return _temp;
        }

    }

    public  void GenerateFileFromBase(string fileNameAsset)
    {
		string _destinationnPath = Application.persistentDataPath+"/"+fileNameAsset+".xml";

        // An existing file is never overwritten, so the asset is copied only the first time.
        if (File.Exists(_destinationnPath))
        {
            Debug.Log("" + _destinationnPath + " already exists.(genarate file)");
            return;
        }
        else
        {
			Debug.Log (_destinationnPath);
            StreamWriter _file = File.CreateText(_destinationnPath);
            Debug.Log("File not exists, create one");
            _file.Close();
        }

        // If no asset has this name, Resources.Load returns null and reading text throws, leaving
        // the empty file already created in place.
        TextAsset _asset = Resources.Load (fileNameAsset) as TextAsset; 
		string _text = _asset.text;
		File.WriteAllText (_destinationnPath,_text);


    }

}
