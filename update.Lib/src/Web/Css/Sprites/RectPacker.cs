/*
 * Packs rectangles into areas of FitToSize by recursive guillotine splitting. Every area, used or
 * free, lives in _packs and points to two child areas by index, forming one tree per area. Pack
 * sorts the requests by area, largest first, then keeps adding fresh areas stacked vertically and
 * filling them until every request is placed, and finally walks each tree to collect the placed
 * rectangles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Annotations = update.Lib.Contracts.Annotations;

namespace update.Lib.Web.Css.Sprites
{
    /// <summary>
    /// Class to keep track of spent areas and get free areas
    /// </summary>
    internal class RectPacker
    {
        /// <summary>
        /// Tree nodes addressed by index; an Id of -1 marks a free area that no rectangle has been
        /// placed in.
        /// </summary>
        readonly IList<Rect> _packs = new List<Rect>();


        /// <summary>
        /// Space set aside for each rectangle is rounded up to a multiple of GridSize, and is never
        /// less than GridSize, but never more than the free area it is placed in.
        /// </summary>
        public int GridSize = 16;

        private IList<Rect> _rects = new List<Rect>();

        /// <summary>
        /// Each area stacked by Pack is exactly this size.
        /// </summary>
        public Size FitToSize { get; set; }

        public void Pack([Annotations.NotNull] IEnumerable<ISized> sizes, [Annotations.NotNull] IList<Rect> packs)
        {
            Clear();

            int count = 0;
            foreach (var s in sizes)
            {
                // Rejecting oversized input ensures a fresh empty area can always take the largest
                // rectangle left, so the loop below places at least one rectangle per pass and
                // ends.
                if (s.Width > FitToSize.Width || s.Height > FitToSize.Height)
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "All sizes must be <= the pack size. '{0}' is too large!", s));

                // The Id is the position in the input sequence, which callers use to map results
                // back.
                _rects.Add(new Rect(0, 0, new Size(s.Width, s.Height), count++));
            }
            _rects = _rects.OrderByDescending(r => r.Area).ToList();

            var freePacks = new List<int>();
            var y = 0;
            bool allInPack;
            do
            {
                var p = this._packs.Count;
                // Empty input still adds one area, but it keeps Id -1, so the result list stays
                // empty.
                this._packs.Add(new Rect(0, y, FitToSize, -1));
                freePacks.Add(p);
                Fill(p);
                allInPack = true;
                for (int i = 0; i < _rects.Count && allInPack; i++)
                {
                    if (!_rects[i].Packed)
                        allInPack = false;
                }
                // The next area sits directly below the previous one, so results from later areas
                // have Y values of FitToSize.Height or more.
                y += FitToSize.Height;
            } while (!allInPack);

            foreach (var t in freePacks)
            {
                AddPacksToList(t, packs);
            }
        }

        public void Clear()
        {
            _rects.Clear();
            _packs.Clear();
        }

        /// <summary>
        /// Places the first unpacked rectangle in sort order that fits, which is the largest one,
        /// then recurses into both leftover areas; if none fits, the area stays free.
        /// </summary>
        public void Fill(int packIndex)
        {
            Rect freePack = _packs[packIndex];

            foreach (Rect rect in _rects)
            {
                if (rect.Packed || !Fits(rect, freePack))
                    continue;
                Split(freePack, rect);

                Fill(freePack.Children[0]);
                Fill(freePack.Children[1]);
                return;
            }
        }

        /// <summary>
        /// Splits the area around a rectangle at its top-left corner and keeps whichever split has
        /// the largest single leftover area.
        /// </summary>
        public void Split(Rect pack, Rect rect)
        {
            var pack1 = new Rect(pack);                    // horizontal subdivision - top
            var pack2 = new Rect(pack);                    // horizontal subdivision - bottom
            var pack3 = new Rect(pack);                    // vertical subdivision - left
            var pack4 = new Rect(pack);                    // vertical subdivision - right

            int rw = rect.Width;
            int rh = rect.Height;
            if (GridSize > 1)
            {
                if (rw % GridSize != 0)
                    rw += GridSize - ((rw) % GridSize);
                if (rh % GridSize != 0)
                    rh += GridSize - ((rh) % GridSize);
            }

            // The reserved cell is at least GridSize and clipped to the area. Example: 17x17 with
            // GridSize 16 reserves 32x32.
            rw = Math.Max(rw, GridSize); rh = Math.Max(rh, GridSize);
            rw = Math.Min(rw, pack.Width); rh = Math.Min(rh, pack.Height);

            // Split one: a cell-wide strip below the cell and a full-height strip to its right.
            pack1.Y += rh; pack1.Width = rw; pack1.Height -= rh;
            pack2.X += rw; pack2.Width -= rw;

            // Split two: a cell-high strip to the right and a full-width strip below.
            pack3.X += rw; pack3.Height = rh; pack3.Width -= rw;
            pack4.Y += rh; pack4.Height -= rh;

            int alfa1 = Math.Max(pack1.Area, pack2.Area);
            int alfa2 = Math.Max(pack3.Area, pack4.Area);

            // Ties favour split one. Its larger child is added first, so Fill uses it first; for
            // split two the smaller child is added first.
            if (alfa1 >= alfa2)
            {
                if (pack1.Area > pack2.Area)
                {
                    _packs.Add(pack1);
                    _packs.Add(pack2);
                }
                else
                {
                    _packs.Add(pack2);
                    _packs.Add(pack1);
                }
            }
            else
            {
                if (pack3.Area > pack4.Area)
                {
                    _packs.Add(pack4);
                    _packs.Add(pack3);
                }
                else
                {
                    _packs.Add(pack3);
                    _packs.Add(pack4);
                }
            }

            // The node records the rectangle's real size, not the rounded cell, and becomes a
            // placed node.
            pack.Width = rect.Width;
            pack.Height = rect.Height;
            pack.Id = rect.Id;
            pack.Rotated = rect.Rotated;

            pack.Children[0] = _packs.Count - 2;
            pack.Children[1] = _packs.Count - 1;
            rect.Packed = true;
        }

        public static bool Fits(Rect rect1, Rect rect2)
        {
            return (rect1.Width <= rect2.Width && rect1.Height <= rect2.Height);
        }

        public void AddPacksToList(int pack, IList<Rect> array)
        {
            int intPack = pack;
            // Pre-order walk; a free node has no children, so stopping at it loses nothing.
            if (_packs[intPack].Id == -1)
                return;

            array.Add(_packs[intPack]);

            if (_packs[intPack].Children[0] != -1)
            {
                AddPacksToList(_packs[intPack].Children[0], array);
            }
            if (_packs[intPack].Children[1] != -1)
            {
                AddPacksToList(_packs[intPack].Children[1], array);
            }
        }

        [Conditional("DEBUG")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void AssertPackValid(int i)
        {
        }
    }
}
