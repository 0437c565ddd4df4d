/*
 * Drives the timed button for the first currently active event. Update decides visibility and
 * picks an icon, TimeLeft formats the time remaining until the event expires, and OnClick opens
 * the news dialog for that event. Each member asks Locator.Def for the active event again rather
 * than storing it.
 */
using System;
using System.Linq;


using UnityEngine;
public class EventButtonSource : BaseButtonSource
{
    #region Methods

    
    /// <summary>
    /// Tells the button to load IconKey as a downloadable icon rather than treating it as a
    /// built-in sprite.
    /// </summary>
    public override bool LoadIcon
    {
        get
        {
            return true;
        }
    }

    public override string Title
    {
        get
        {
            return Locale.Instance.GetString("pack_offer_button");
        }
    }

    public override string TimeLeft
    {
        get
        {
            double curTime = TimeProvider.Instance.GetTime();
            EventDefinition eventDefinition = Locator.Def.GetFirstActiveEvent();
            if (eventDefinition != null)
            {
                // The remaining time is ExpiresDate minus the provider's current time, converted
                // to a long. For example, 5000 - 2000 formats 3000.
                return ToolHelper.StringifyTime(Convert.ToInt64(eventDefinition.ExpiresDate - curTime), ToolHelper.SHORT_TIME_SCHEMA);
            }
            return null;
        }
    }

    public override void Update()
    {
        EventDefinition eventDefinition = Locator.Def.GetFirstActiveEvent();

        IsVisible = (eventDefinition != null);

        if(eventDefinition!=null)
        {
            // An event with no map item overrides has no item id; its explicit icon id is used.
            string mapItemId = eventDefinition.MapItemOverrides.Keys.FirstOrDefault();

            // An explicit IconId on the event takes precedence over any icon derived from its map
            // items.
            if(eventDefinition.IconId != null)
            {
                IconKey = eventDefinition.IconId;
            }
            else
           {
                // If there is no item, or it is neither a creature nor an object, IconKey keeps its
                // previous value.
                BaseDefinition definition = mapItemId != null ? Locator.Def.GetDefinition(mapItemId) : null;

                if (definition is DragonDefinition)
                {
                    IconKey = (definition as DragonDefinition).IconNameId;
                }
                else if (definition is ObjectDefinition)
                {
                    IconKey = (definition as ObjectDefinition).IconId;
                }
            }
        }
        else
        {
            // Clearing the key on a missing event notifies listeners once; later Updates with no
            // event stay silent because IconKey skips equal values.
            IconKey = null;
        }
    }
    
    public override void OnClick()
    {
        
        Debug.Log("Locator.Def " + Locator.Def);
        EventDefinition eventDefinition = Locator.Def.GetFirstActiveEvent();
        Debug.Log("eventDefinition " + eventDefinition);
        GuiManager.I.ShowDialog<DialogNewsMediator>().Init(eventDefinition.TypeId);
    }

    #endregion
}
