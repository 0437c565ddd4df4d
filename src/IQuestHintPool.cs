/*
 * Registry of named hint actions run with string parameters, plus helpers that open the market and
 * pick or show the nearest view among several.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IQuestHintPool : IServiceBase {

    void Execute(string _actionName, Dictionary<string, string> _paarms);
    void AddAction(string _actionName, HintAction _action);
    void Clear();
    void GoToMarket(string _category = null, string _filter = null, string _typeId = null);

    /// <summary>
    /// Shows the screen by default and can target a named element.
    /// </summary>
    IObjectView ShowMapObjectView(IEnumerable<IObjectView> _views, bool _showScreen = true, string _targetElementName = null);

    IObjectView GetNearestView(IEnumerable<IObjectView> _views);
    List<IObjectView> GetListNearestView(IEnumerable<IObjectView> _views);
}
