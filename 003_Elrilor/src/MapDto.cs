namespace Elrilor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// A map file: each listed cell holds its tile's cell in the background sheet; a cell left out
    /// holds tile 0,0. The largest cell sets the map's size.
    /// </summary>
    public class MapDto
    {
        public Dictionary<MapCell, Point> Elements { get; set; }
    }

    /// <summary>
    /// A map cell, written "X,Y" as a key in the map file.
    /// </summary>
    [TypeConverter(typeof(MapCellConverter))]
    public struct MapCell
    {
        public int X;
        public int Y;
    }

    public class MapCellConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var parts = ((string)value).Split(',');
            return new MapCell { X = int.Parse(parts[0], CultureInfo.InvariantCulture), Y = int.Parse(parts[1], CultureInfo.InvariantCulture) };
        }
    }
}
