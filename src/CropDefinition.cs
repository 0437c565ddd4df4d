using System;

/// <summary>
/// Example definition
/// "PeligrinPod": {
/// 		"class": "Crop",
/// 		"producing_resource": "EventFood",
/// 		"food": 31,
/// 		"default_time_modifer": 1,
/// 		"ready_time_s": 86400,
/// 		"type": "Object",
/// 		"size_xy": [
/// 			1,
/// 			4
/// 		],
/// 		"type_id": "PeligrinPod",
/// 		"x": 3,
/// 		"y": 1,
/// 		"z": 0
/// 	},
/// </summary>
public class CropDefinition : ObjectDefinition
{
    /// <summary>
    /// Crops derive from ObjectDefinition rather than MapObjectDefinition, unlike the other
    /// definitions here.
    /// </summary>
    public CropDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Nullable<int> Food { get; private set; }

    private void Parse(AJSValue hash) 
    {
        // Only "food" is read here, for example 31 in the sample above; other keys such as
        // "ready_time_s" are not read by this class.
        Food = this.ConvertToNullable<int>(hash["food"]);
    }
}
