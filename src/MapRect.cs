/*
 * Integer axis-aligned rectangle stored as origin plus size, with XMax and YMax derived from them.
 * Negative sizes or a null source leave a zero rectangle. The XMax and YMax setters clamp the size
 * at zero. Queries compare rectangles by their edges, and debug drawing maps the rectangle's Y
 * onto world Z.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MapRect
{
    public MapRect()
    {
        X = 0;
        Y = 0;
        Width = 0;
        Height = 0;
    }

    public MapRect(int _x, int _y, int _width, int _height)
    {
        // Negative sizes leave every field at its default zero rather than partly set.
        if (_width < 0 || _height < 0) {
            return;
        }
        X = _x;
        Y = _y;
        Width = _width;
        Height = _height;
    }

    public MapRect(MapRect _from)
    {
        if (_from == null) {
            return;
        }
        X = _from.X;
        Y = _from.Y;
        Width = _from.Width;
        Height = _from.Height;
    }

    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    
    public int XMax
    {
        get { return X + Width; }
        // Setting the right edge left of X gives Width 0, never a negative width.
        set { Width = value < X ? 0 : value - X; }
    }
    
    public int YMax 
    { 
        get { return Y + Height; }
        set { Height = value < Y ? 0 : value - Y; }
    }

    public int Area
    {
        get { return Width * Height; }
    }

    public Vector2 Center
    {
        get 
        {
            // Integer division rounds the half size down: X 0 and Width 5 give center x 2.
            return new Vector2(){x = X + (Width / 2), y = Y + (Height / 2)};
        }
        set
        {
            // The cast truncates the point toward zero before it is offset by half the size.
            X = (int)value.x - (Width / 2);
            Y = (int)value.y - (Height / 2);
        }
    }

    public void EnlargeRect(int _delta)
    {
        EnlargeWidth(_delta);
        EnlargeHeight(_delta);
    }

    public void EnlargeWidth(int _delta)
    {
        // With delta 4, X moves back 2 and Width grows by 4, so the added space is split on both
        // sides of the old span.
        X -= (int)Math.Round(_delta / 2.0);
        Width += _delta+ (int)Math.Round(_delta % 2.0); 
    }

    public void EnlargeHeight(int _delta)
    {
        Y-= (int)Math.Round(_delta / 2.0);
        Height += _delta+ (int)Math.Round(_delta % 2.0);
    }

    public List<Vector2> GetValidatingPoints()
    {
        // The four corners and the four edge midpoints.
        return new List<Vector2>(){
            new Vector2(X,Y),new Vector2(X+Width/2,Y),new Vector2(X+Width,Y),new Vector2(XMax,Y+Height/2),
            new Vector2(X+Width/2,YMax),new Vector2(X,Y+Height/2),new Vector2(X,Y+Height),new Vector2(XMax,YMax)};

    }

    public void DrawDebugRect(Color _color)
    {
        // Rect Y maps to world Z at height 10, and each line stays visible for 10000 seconds.
        Debug.DrawLine(new Vector3(X, 10, Y), new Vector3(X, 10, Y + Height), _color, 10000);
        Debug.DrawLine(new Vector3(X, 10, Y), new Vector3(X + Width, 10, Y), _color, 10000);
        Debug.DrawLine(new Vector3(XMax, 10, YMax), new Vector3(X, 10, Y + Height), _color, 10000);
        Debug.DrawLine(new Vector3(XMax, 10, YMax), new Vector3(X + Width, 10, Y), _color, 10000);
    }

    public void DrawDebugCenter(Color _color)
    {
        Debug.DrawLine(new Vector3(Center.x, 10, Center.y), new Vector3(Center.x, -10, Center.y), _color, 10000);
    }

    public bool ContainsRect(MapRect _rect)
    {
        if (_rect == null) {
            throw new ArgumentNullException("_rect");
        }
        // Edges are inclusive, so a rectangle contains an equal copy of itself.
        return _rect.X >= X && _rect.Y >= Y && _rect.XMax <= XMax && !(_rect.YMax > YMax);
    }
    
    public bool Intersects(MapRect _rect)
    {
        if (_rect == null) {
            throw new ArgumentNullException("_rect");
        }
        // Strict comparisons mean rectangles that only share an edge do not intersect.
        if (this.X < _rect.XMax && _rect.X < this.XMax && this.Y < _rect.YMax && _rect.Y < this.YMax) {
            return true;
        }
        return false;
    }
    
    public bool Equals(MapRect _rect)
    {
        if (_rect == null) {
            throw new ArgumentNullException("_rect");
        }
        // Compares edges; this overload does not override object.Equals, and it throws on null
        // instead of returning false.
        if (this.X == _rect.X && this.XMax == _rect.XMax && this.Y == _rect.Y && this.YMax == _rect.YMax) {
            return true;
        }
        return false;    
    }
    
    public bool Contains(Vector2 _point)
    {
        // Points on the boundary count as inside.
        return (_point.x <= XMax && _point.x >= X && _point.y <= YMax && _point.y >= Y);
    }

    public override string ToString()
    {
        return string.Format("(x: {0}, y: {1}, w: {2}, h: {3})", X, Y, Width, Height);
    }
}
