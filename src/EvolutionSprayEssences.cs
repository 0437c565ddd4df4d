/*
 * Stores spray essence counts as a table with one row per element count. Each row has one column
 * per evolution counter value.
 */
using System;
using System.Collections.Generic;

public class EvolutionSprayEssences
{
    private List<List<int>> _settings;
 
    public EvolutionSprayEssences(AJSValue settings)
    {   
        _settings = new List<List<int>>();

        foreach (var typeSettings in settings.ToList())
        {
            var evolutionSettings = new List<int>();
            foreach (var value in typeSettings.ToList())
            {
                evolutionSettings.Add(value.AsInt);
            }
            _settings.Add(evolutionSettings);
        }
    }

    /// <summary>
    /// Reads row numElements - 1 at column evolutionCounter, and returns 0 past the end of a row or
    /// table. For example, with rows [1,2] and [3,4,5], (2,2) gives 5, while (2,3) and (3,0) give
    /// 0. Negative arguments throw.
    /// </summary>
    public int GetSprayEssencesNumber(int numElements, int evolutionCounter)
    {
        if(numElements < 0 || evolutionCounter < 0) 
            throw new ArgumentException("Params can not be less then 0");

        if (_settings.Count < numElements 
            || _settings[numElements - 1].Count <= evolutionCounter)
            return 0;

        return _settings[numElements - 1][evolutionCounter]; 
    }
}
