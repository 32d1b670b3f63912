/*
 * Loads four JSON config files from StreamingAssets/Configs and serves single property values from
 * them. LoadConfigs starts a coroutine that requests all four files, waits until every request is
 * done, then parses each file into a dictionary. Each dictionary maps an entry's tag (or name, for
 * artifacts) to its property dictionary. The getters do a two-level lookup and return null
 * whenever the entry or the property is missing. Callers such as Client convert these raw objects
 * themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WyrmTale;

public class ConfigsData :GlobalSingletonBehaviour<ConfigsData> {
    /// <summary>
    /// This flag is set as soon as loading starts, not when it finishes. Until the coroutine
    /// completes, the getters find empty dictionaries and return null.
    /// </summary>
    public bool IsInit = false;

    private const string _fileConfigUpdates = "Objects.json";
    private const string _fileConfigCustomers = "Customers.json";
    private const string _fileConfigIngredients = "Ingredients.json";
    private const string _fileConfigArtifacts = "Artifacts.json";

    private Dictionary<string, Dictionary<string, object>> objectConfigs = new Dictionary<string, Dictionary<string, object>>();
    /// <summary>
    /// This and the other *Properties fields serve only as out-targets for the getters. They hold
    /// whichever entry was looked up last.
    /// </summary>
    private Dictionary<string, object> objectProperties;

    private Dictionary<string, Dictionary<string, object>> customersConfigs = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<string, object> customersProperties;

    private Dictionary<string, Dictionary<string, object>> ingredientsConfigs = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<string, object> ingredientsProperties;

    private Dictionary<string, Dictionary<string, object>> artifactsConfigs = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<string, object> artifactsProperties;

    public void LoadConfigs()
    {
        // Without this guard a second call would parse again into the same dictionaries, and
        // Dictionary.Add throws on the keys that are already there.
        if (IsInit)
            return;
        IsInit = true;
        StartCoroutine(IELoadConfigs());
    }

    private IEnumerator IELoadConfigs()
    {
        string pathObjects = string.Format("{0}/Configs/{1}", Application.streamingAssetsPath, _fileConfigUpdates);
        string pathCustomers = string.Format("{0}/Configs/{1}", Application.streamingAssetsPath, _fileConfigCustomers);
        string pathIngridients = string.Format("{0}/Configs/{1}", Application.streamingAssetsPath, _fileConfigIngredients);
        string pathArtifacts = string.Format("{0}/Configs/{1}", Application.streamingAssetsPath, _fileConfigArtifacts);

        // The scheme is added only when it is absent. This turns a plain file path into a URL that
        // WWW accepts, while a path that already contains the scheme is left as it is.
        if (!pathObjects.Contains("file://"))
            pathObjects = "file://" + pathObjects;

        if (!pathCustomers.Contains("file://"))
            pathCustomers = "file://" + pathCustomers;

        if (!pathIngridients.Contains("file://"))
            pathIngridients = "file://" + pathIngridients;

        if (!pathArtifacts.Contains("file://"))
            pathArtifacts = "file://" + pathArtifacts;

        // All four requests start before any waiting, so they load together. The loop below yields
        // one frame at a time until the last of them is done.
        WWW wwwObjects = new WWW(pathObjects);
        WWW wwwCustomers = new WWW(pathCustomers);
        WWW wwwIngridients = new WWW(pathIngridients);
        WWW wwwArtifacts = new WWW(pathArtifacts);

        while (!wwwObjects.isDone || !wwwCustomers.isDone || !wwwIngridients.isDone || !wwwArtifacts.isDone)
            yield return null;

        string cfgFileObjects = wwwObjects.text;

        JSON jsonObjects = new JSON();
        jsonObjects.serialized = cfgFileObjects;

        // The expected shape is a root "objects" array. Each element has a "tag" and a
        // "properties" array of name/value pairs. Values are stored unconverted.
        JSON[] arrayJsonObjects = jsonObjects.ToArray<JSON>("objects");
        for (int i = 0; i < arrayJsonObjects.Length; i++)
        {
            string tag = arrayJsonObjects[i].ToString("tag");
            JSON[] properties = arrayJsonObjects[i].ToArray<JSON>("properties");
            Dictionary<string, object> props = new Dictionary<string, object>();
            for (int j = 0; j < properties.Length; j++)
            {
                string propName = properties[j].ToString("name");
                object propValue = properties[j]["value"];
                // A property name repeated within one entry, or a tag repeated across entries,
                // makes Add throw and ends the coroutine early.
                props.Add(propName, propValue);
            }
            objectConfigs.Add(tag, props);
        }

        string cfgFileCustomers = wwwCustomers.text;

        JSON jsonCustomers = new JSON();
        jsonCustomers.serialized = cfgFileCustomers;

        JSON[] arrayJsonCustomers = jsonCustomers.ToArray<JSON>("customers");
        for (int i = 0; i < arrayJsonCustomers.Length; i++)
        {
            string tag = arrayJsonCustomers[i].ToString("tag");
            JSON[] properties = arrayJsonCustomers[i].ToArray<JSON>("properties");
            Dictionary<string, object> props = new Dictionary<string, object>();
            for (int j = 0; j < properties.Length; j++)
            {
                string propName = properties[j].ToString("name");
                object propValue = properties[j]["value"];
                props.Add(propName, propValue);
            }
            customersConfigs.Add(tag, props);
        }

        string cfgFileIngredients = wwwIngridients.text;

        JSON jsonIngredients = new JSON();
        jsonIngredients.serialized = cfgFileIngredients;

        JSON[] arrayJsonIngredients = jsonIngredients.ToArray<JSON>("ingredients");
        for (int i = 0; i < arrayJsonIngredients.Length; i++)
        {
            string tag = arrayJsonIngredients[i].ToString("tag");
            JSON[] properties = arrayJsonIngredients[i].ToArray<JSON>("properties");
            Dictionary<string, object> props = new Dictionary<string, object>();
            for (int j = 0; j < properties.Length; j++)
            {
                string propName = properties[j].ToString("name");
                object propValue = properties[j]["value"];
                props.Add(propName, propValue);
            }
            ingredientsConfigs.Add(tag, props);
        }

        string cfgFileArtifacts = wwwArtifacts.text;

        JSON jsonArtifacts = new JSON();
        jsonArtifacts.serialized = cfgFileArtifacts;

        JSON[] arrayJsonArtifacts = jsonArtifacts.ToArray<JSON>("artifacts");
        for (int i = 0; i < arrayJsonArtifacts.Length; i++)
        {
            // Artifact entries are keyed by their "name" field instead of "tag".
            string tag = arrayJsonArtifacts[i].ToString("name");
            JSON[] properties = arrayJsonArtifacts[i].ToArray<JSON>("properties");
            Dictionary<string, object> props = new Dictionary<string, object>();
            for (int j = 0; j < properties.Length; j++)
            {
                string propName = properties[j].ToString("name");
                object propValue = properties[j]["value"];
                props.Add(propName, propValue);
            }
            artifactsConfigs.Add(tag, props);
        }
    }

    public object GetObjectPropertieValue(string nameConfig, string nameProp)
    {
        if (objectConfigs.TryGetValue(nameConfig, out objectProperties))
        {
            object value;
            // If the property is missing, TryGetValue leaves value as null, so the caller gets
            // null in both miss cases.
            objectProperties.TryGetValue(nameProp, out value);
            return value;
        }
        else
            return null;
    }

    /// <summary>
    /// Keys are matched exactly, so Client's "Client03" must appear in the file with that same
    /// casing.
    /// </summary>
    public object GetCustomerPropertieValue(string nameConfig, string nameProp)
    {
        if (customersConfigs.TryGetValue(nameConfig, out customersProperties))
        {
            object value;
            customersProperties.TryGetValue(nameProp, out value);
            return value;
        }
        else
            return null;
    }

    public object GetIngredientPropertieValue(string nameConfig, string nameProp)
    {
        // The requested name is lower-cased, but the stored tags are not. For example, "Tomato"
        // finds only an entry tagged "tomato".
        if (ingredientsConfigs.TryGetValue(nameConfig.ToLower(), out ingredientsProperties))
        {
            object value;
            ingredientsProperties.TryGetValue(nameProp, out value);
            return value;
        }
        else
            return null;
    }

    public object GetArtifactPropertieValue(string nameConfig, string nameProp)
    {
        // Same case rule as ingredients, so "startmood_2" must be stored in lower case.
        if (artifactsConfigs.TryGetValue(nameConfig.ToLower(), out artifactsProperties))
        {
            object value;
            artifactsProperties.TryGetValue(nameProp, out value);
            return value;
        }
        else
            return null;
    }
}
