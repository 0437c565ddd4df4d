// Tutorial event logger: while the player is in the tutorial, writes each step event to the log.
using UnityEngine;

public class TutorialLogger
{
    private static TutorialLogger sInstance;
    private TutorialModel mModel;

    public static TutorialLogger Instance
    {
        get { return sInstance ?? (sInstance = new TutorialLogger()); }
    }

    // The id names the object by its type id, e.g. "buy_{0}" and a farm give "buy_farm".
    public static string GetEventId(string _format, IObjectModel _model)
    {
        return string.Format(_format, _model.TypeId);
    }

    public static string GetEventId(string _format, IDefinition _definition)
    {
        return string.Format(_format, _definition.TypeId);
    }

    public void Init(TutorialModel _model)
    {
        mModel = _model;
    }

    public void Uninit()
    {
        mModel = null;
    }

    public void LogEvent(string _eventId)
    {
        if (mModel != null && TutorialModel.InTutorial)
            Debug.Log("Tutorial event: " + _eventId);
    }
}
