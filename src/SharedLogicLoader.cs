// Shared-logic loader: the definitions come from Resources/Content/defs.json
// (none there: empty definitions).
using UnityEngine;

public class SharedLogicLoader : ASharedLogicLoader
{
    protected override string ReadDefinitions()
    {
        TextAsset definitions = Resources.Load<TextAsset>("Content/defs");
        return definitions != null ? definitions.text : "{}";
    }
}
