/*
 * Glyph tables for the font atlas named Candara10. The atlas has 18 cells per row, each 14 wide
 * and 16 high, and each character has its own width for spacing.
 */
using Elrilor.Fonts;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Elrilor.Fonts
{
    public class Candara10 : FontBase
    {
        protected override string FontName => "Candara10";
        protected override int Columns => 18;
        protected override int MaxWidth => 14;
        public override int Height => 16;

        /// <summary>
        /// Keys are advances in pixels. Space is not listed, so space and any unknown character
        /// take the width of '_', which is 8.
        /// </summary>
        protected override Dictionary<int, string> WidthMap
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 3, "I" },
                    { 4, "il.,;:!\'|" },
                    { 5, "j-[]`\\/°г" },
                    { 6, "EFJLfrstЕГЁз?\"()$€1" },
                    { 7, "BDHKNPRSTZacdehknquvxyzЙКНЗВПРЯИТЬБйукенхваплэячситьё02345789~#+=*£<>%" },
                    { 8, "CGUVXYbgopЦУХЫЛЭЧСцъыродб_6" },
                    { 9, "AOQШЪФАОДшфжмю&" },
                    { 10, "MmwЩМЮщ" },
                    { 11, "WЖ" },
                    { 12, "@" }
                };
            }
        }

        /// <summary>
        /// The order assigns atlas cells row by row. For example, 'S' at index 18 starts the second
        /// row at pixel (0,16).
        /// </summary>
        protected override string Alphabet
        {
            get
            {
                return "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyzЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮЁйцукенгшщзхъфывапролджэячсмитьбюё0123456789.,;:?!-_~#\"\'&()[]|`\\/@°+=*$£€<>%";
            }
        }

        public Candara10(GraphicsDevice device)
            : base(device)
        {
        }
    }
}
