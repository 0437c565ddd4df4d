/*
 * Describes a guild emblem as three colored icons: symbol, shield and background. An emblem can be
 * built empty, randomly, from the defaults in a guild options definition, or as a copy of another
 * emblem. The default and copy builders use nested object initializers, which fill the icons the
 * constructor already created instead of assigning new ones.
 */
using System;
using Parsing;
using UnityEngine;

namespace Guilds.Models
{
    public class Emblem : INotifyingEntity
    {
        /// <summary>
        /// Pool for GetRandomColor, holding six colors.
        /// </summary>
        private static readonly Color[] AvailableColors = new[] { Color.cyan, Color.green, Color.yellow, Color.red, Color.magenta, Color.blue };

        public Emblem()
        {
            Symbol = new ColoredIcon();
            Shield = new ColoredIcon();
            Background = new ColoredIcon();
        }

        public ColoredIcon Symbol { get; set; }

        public ColoredIcon Shield { get; set; }

        public ColoredIcon Background { get; set; }

        public class ColoredIcon : INotifyingEntity
        {
            public ColoredIcon()
            {
            }

            public string Icon { get; set; }

            public Color Color { get; set; }
        }

        private static Color GetRandomColor()
        {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Length - 1.
            return AvailableColors[UnityEngine.Random.Range(0, AvailableColors.Length)];
        }

        private static string GetRandomIcon()
        {
            // Every random icon gets this same name, so random emblems differ only in color.
            return "icon_xp";
        }

        public static Emblem CreateRandom()
        {
            // Replaces all three constructor-made icons with new ones. Each icon draws its own
            // color, so the three parts may match or differ.
            return new Emblem
            {
                Background = new ColoredIcon { Color = GetRandomColor(), Icon = GetRandomIcon() },
                Shield = new ColoredIcon { Color = GetRandomColor(), Icon = GetRandomIcon() },
                Symbol = new ColoredIcon { Color = GetRandomColor(), Icon = GetRandomIcon() },
            };
        }

        public static Emblem CreateDefaultEmblem(GuildOptionsDefinition def)
        {
            return new Emblem
            {
                Background = { Icon = def.EmblemDefaultBackground, Color = def.EmblemDefaultBackgroundColor },
                Shield = { Icon = def.EmblemDefaultShield, Color = def.EmblemDefaultShieldColor },
                Symbol = { Icon = def.EmblemDefaultSymbol, Color = def.EmblemDefaultSymbolColor }
            };
        }

        public static Emblem Copy(Emblem emblem)
        {
            // Copies the icon name and color field by field, so the result shares no ColoredIcon
            // instance with the source. A source with a null part throws here.
            return new Emblem
            {
                Background = { Icon = emblem.Background.Icon, Color = emblem.Background.Color },
                Shield = { Icon = emblem.Shield.Icon, Color = emblem.Shield.Color },
                Symbol = { Icon = emblem.Symbol.Icon, Color = emblem.Symbol.Color }
            };
        }
    }
}
