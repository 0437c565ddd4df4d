// World bounds model: the circle around the squares of the islands on the map, for the camera and the zeppelin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class WorldBoundsModel : ServiceBase, IWorldBoundsModel
{
    private readonly Definitions _defs;
    private readonly int _cellSize;
    private readonly HashSet<string> _islands = new HashSet<string>();

    /// <summary>The new center and radius, after each change.</summary>
    public event Action<Vector2, float> WorldBoundsChanged;

    public WorldBoundsModel(Definitions defs, int cellSize)
    {
        _defs = defs;
        _cellSize = cellSize;
    }

    public Vector2 CenterOfAvailableArea { get; private set; }
    public float RadiusOfAvailableArea { get; private set; }

    public void OnIslandSummoned(ObjectModelEvent model)
    {
        NewIslandAddedToMap(new[] { model.Model.TypeId });
    }

    public void NewIslandAddedToMap(IEnumerable<string> model)
    {
        _islands.UnionWith(model);
        ReinitWorldBounds();
    }

    /// <summary>Squares name their cell by two numbers (column, row); the circle holds every square of the islands.</summary>
    public void ReinitWorldBounds()
    {
        List<Vector2> cells = new List<Vector2>();
        foreach (string island in _islands)
        {
            IslandDefinition def = _defs.GetDefinition<IslandDefinition>(island);
            if (def == null)
                continue;
            foreach (string square in def.Squares)
            {
                MatchCollection numbers = Regex.Matches(square, "-?\\d+");
                if (numbers.Count >= 2)
                    cells.Add(new Vector2(int.Parse(numbers[0].Value), int.Parse(numbers[1].Value)) * _cellSize);
            }
        }
        if (cells.Count == 0)
            return;
        Vector2 center = new Vector2(cells.Average(c => c.x), cells.Average(c => c.y));
        CenterOfAvailableArea = center;
        RadiusOfAvailableArea = cells.Max(c => Vector2.Distance(c, center)) + _cellSize;
        if (WorldBoundsChanged != null)
            WorldBoundsChanged(CenterOfAvailableArea, RadiusOfAvailableArea);
    }
}
