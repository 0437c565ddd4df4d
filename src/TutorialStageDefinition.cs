// TutorialStageDefinition: one tutorial stage, and how the GUI highlights its target.
using UnityEngine;

public class TutorialStageDefinition : ObjectDefinition
{
    public TutorialStageDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }

    public class GuiHighlightParams
    {
        public Element Arrow;
        public bool HasHightlight;

        public class Element
        {
            public Orientation? Orientation;
            public Vector2 Offset;
            public string PrefabName;
        }
    }
}
