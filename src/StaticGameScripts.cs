/*
 * Loads one language's scene text scripts from an XML text resource and serves them by script
 * name. AllSceneScripts and LoadScriptResource share the allSceneScripts cache: whichever runs
 * first picks the language, with Chinese as the default.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StaticGameScripts
{
    public static Dictionary<string, TextScript> AllSceneScripts
    {
        get
        {
            if (allSceneScripts == null)
            {
                LoadScriptResource();
            }
            return allSceneScripts;
        }
    }

    public static void LoadScriptResource(ScriptLanguage language = ScriptLanguage.Chinese)
    {
        // Once the scripts are loaded, every later call returns here, so a different language
        // passed afterward is ignored.
        if (allSceneScripts != null)
            return;
        string fileName = string.Empty;
        switch (language)
        {
            case ScriptLanguage.Chinese:
                fileName = "Chinese";
                break;
            case ScriptLanguage.English:
                fileName = "English";
                break;
        }

        // The resource name is the language name plus Text, e.g. EnglishText.
        TextAsset txtAsset = SceneTools.LoadResources(fileName + "Text") as TextAsset;
        List<TextScript> list = TextScript.LoadFromXml(txtAsset.text);

        allSceneScripts = new Dictionary<string, TextScript>();
        int count = list.Count;
        for (int i = 0; i < count; ++i)
        {
            TextScript script = list[i];
            // Add throws ArgumentException on a repeated script name.
            allSceneScripts.Add(script.name, script);
        }
    }

    public static TextScript GetSceneScript(string sceneName)
    {
        if (AllSceneScripts.ContainsKey(sceneName))
        {
            return AllSceneScripts[sceneName];
        }

        return null;
    }
    private static Dictionary<string, TextScript> allSceneScripts = null;
}
