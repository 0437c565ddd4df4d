/*
 * Describes one drop-down entry: a numeric id, a locale key, a button color and an optional type
 * tag.
 */
using System;

public class DropDownValue
{
    public readonly int Id;
    public readonly string Locale;
    public readonly Type Type;
    public ColoredButton.ButtonColors ButtonColor;

    public DropDownValue(int id, string locale = "", ColoredButton.ButtonColors buttonColor = ColoredButton.ButtonColors.GREEN, Type type = null)
    {
        Id = id;
        Locale = locale;
        this.ButtonColor = buttonColor;
        this.Type = type;
    }

    /// <summary>
    /// Equality and hashing use only Id, so two entries with the same id match whatever their
    /// locale, color or type.
    /// </summary>
    public override bool Equals(object obj)
    {
        var dvalue = obj as DropDownValue;
        return dvalue != null && Id.Equals(dvalue.Id);
    }

    public override int GetHashCode()
    {
        return Id;
    }
}
