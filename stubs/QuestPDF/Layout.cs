// Replacement for the QuestPDF package (the served 2026 line no longer hands its Canvas an SKCanvas): the layout
// engine behind the fluent calls in Fluent.cs. Elements measure their height at a given width and paint into a box
// on SkiaSharp's PDF canvas; columns and tables carry on over as many pages as their content needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace QuestPDF.Drawing
{
    /// <summary>
    /// Lays out a tree of elements in which wrappers reach their child through a Slot, H and W
    /// measure at a given width, and Paint draws into a box that has already been sized. Paging
    /// runs through Place, which receives the height left on the page. ColEl and TableEl keep a
    /// next index, so a later call on a fresh page resumes at the first unplaced item, and the
    /// index returns to zero once everything is placed. Static fields shared by all elements hold
    /// the canvas, the page number and count, the default text style (which DefStyle swaps in and
    /// restores) and the Top flag, which the first placement on a page clears.
    /// </summary>
    public class DocumentMetadata
    {
        /// <summary>
        /// QuestPDF's DocumentMetadata carries fields such as title and author, but in this stub it
        /// has none, so Default is only an empty object.
        /// </summary>
        public static DocumentMetadata Default => new DocumentMetadata();
    }

    internal abstract class El
    {
        // The page being drawn (no canvas while pages are only counted), its number and the page count.
        internal static SKCanvas Cv;
        internal static int Page, Total;
        // True until something is placed on the page: what does not fit even on an empty page is drawn anyway.
        internal static bool Top;
        internal static TextStyle Def = TextStyle.Default;
        internal abstract float H(float w);
        internal virtual float W(float w) => w;
        internal abstract void Paint(float x, float y, float w, float h);
        // Places what is left of the element into the height avail: the height used, and whether it is all placed.
        internal virtual (float, bool) Place(float x, float y, float w, float avail)
        {
            var h = H(w);
            // QuestPDF raises a layout exception for content that can never fit, whereas this stub
            // paints it past the page edge.
            if (h > avail + 0.01f && !Top) return (0, false);
            Top = false;
            Paint(x, y, w, h);
            return (h, true);
        }
        internal static float[] Widths(List<(float C, float R)> d, float w)
        {
            float fix = d.Sum(v => v.C), rel = d.Sum(v => v.R);
            return d.Select(v => v.C + (rel > 0 ? (w - fix) * v.R / rel : 0)).ToArray();
        }
    }

    internal class Slot : El, IContainer
    {
        internal El Child, Owner;
        internal T Set<T>(T e) where T : El { Child = e; return e; }
        internal override float H(float w) => Child?.H(w) ?? 0;
        internal override float W(float w) => Child?.W(w) ?? 0;
        internal override void Paint(float x, float y, float w, float h) => Child?.Paint(x, y, w, h);
        internal override (float, bool) Place(float x, float y, float w, float avail) => Child?.Place(x, y, w, avail) ?? (0, true);
    }

    internal class Wrap : El
    {
        internal readonly Slot In = new Slot();
        internal Wrap() { In.Owner = this; }
        internal override float H(float w) => In.H(w);
        internal override float W(float w) => In.W(w);
        internal override void Paint(float x, float y, float w, float h) => In.Paint(x, y, w, h);
    }

    internal class Pad : Wrap
    {
        internal float L, T, R, B;
        internal override float H(float w) => In.H(w - L - R) + T + B;
        internal override float W(float w) => In.W(w - L - R) + L + R;
        internal override void Paint(float x, float y, float w, float h) => In.Paint(x + L, y + T, w - L - R, h - T - B);
        internal override (float, bool) Place(float x, float y, float w, float avail)
        {
            var (u, d) = In.Place(x + L, y + T, w - L - R, avail - T - B);
            return u == 0 && !d ? (0, false) : (u + T + B, d);
        }
    }

    internal class Align : Wrap
    {
        internal float A;
        internal override float W(float w) => w;
        internal override void Paint(float x, float y, float w, float h)
        {
            var cw = Math.Min(w, In.W(w));
            In.Paint(x + (w - cw) * A, y, cw, h);
        }
    }

    internal class Extend : Wrap
    {
        internal override float W(float w) => w;
    }

    internal class Fixed : Wrap
    {
        internal float V;
        internal override float H(float w) => V;
        internal override void Paint(float x, float y, float w, float h) => In.Paint(x, y, w, V);
    }

    internal class Border : Wrap
    {
        internal float L, T, R, B;
        internal SKColor C = SKColors.Black;
        internal override void Paint(float x, float y, float w, float h)
        {
            In.Paint(x, y, w, h);
            if (Cv == null) return;
            using (var p = new SKPaint { Color = C, IsAntialias = true })
            {
                if (T > 0) Cv.DrawRect(x, y - T / 2, w, T, p);
                if (B > 0) Cv.DrawRect(x, y + h - B / 2, w, B, p);
                if (L > 0) Cv.DrawRect(x - L / 2, y, L, h, p);
                if (R > 0) Cv.DrawRect(x + w - R / 2, y, R, h, p);
            }
        }
    }

    internal class DefStyle : Wrap
    {
        internal Func<TextStyle, TextStyle> F;
        T With<T>(Func<T> a)
        {
            var o = Def;
            Def = F(o);
            try { return a(); } finally { Def = o; }
        }
        internal override float H(float w) => With(() => In.H(w));
        internal override float W(float w) => With(() => In.W(w));
        internal override void Paint(float x, float y, float w, float h) => With(() => { In.Paint(x, y, w, h); return 0; });
        internal override (float, bool) Place(float x, float y, float w, float avail) => With(() => In.Place(x, y, w, avail));
    }

    internal class Img : El
    {
        internal SKImage I;
        internal override float H(float w) => w * I.Height / I.Width;
        internal override void Paint(float x, float y, float w, float h)
        {
            float s = Math.Min(w / I.Width, h / I.Height), iw = I.Width * s, ih = I.Height * s;
            Cv?.DrawImage(I, SKRect.Create(x + (w - iw) / 2, y + (h - ih) / 2, iw, ih));
        }
    }

    internal class Draw : El
    {
        internal Action<SKCanvas, Size> A;
        internal override float H(float w) => 0;
        internal override void Paint(float x, float y, float w, float h)
        {
            if (Cv == null) return;
            Cv.Save();
            Cv.Translate(x, y);
            A(Cv, new Size(w, h));
            Cv.Restore();
        }
    }

    internal class RowEl : El
    {
        internal readonly List<(float C, float R)> D = new List<(float C, float R)>();
        internal readonly List<Slot> S = new List<Slot>();
        internal override float H(float w)
        {
            var ws = Widths(D, w);
            return S.Select((s, i) => s.H(ws[i])).DefaultIfEmpty(0).Max();
        }
        internal override void Paint(float x, float y, float w, float h)
        {
            var ws = Widths(D, w);
            for (int i = 0; i < S.Count; x += ws[i++]) S[i].Paint(x, y, ws[i], h);
        }
    }

    internal class ColEl : El
    {
        internal readonly List<Slot> It = new List<Slot>();
        int next;
        internal override float H(float w) => It.Sum(s => s.H(w));
        internal override void Paint(float x, float y, float w, float h)
        {
            foreach (var s in It) { var ih = s.H(w); s.Paint(x, y, w, ih); y += ih; }
        }
        internal override (float, bool) Place(float x, float y, float w, float avail)
        {
            float u = 0;
            for (; next < It.Count; next++)
            {
                var (a, d) = It[next].Place(x, y + u, w, avail - u);
                u += a;
                if (!d) return (u, false);
            }
            next = 0;
            return (u, true);
        }
    }

    internal class TableEl : El
    {
        internal readonly List<(float C, float R)> D = new List<(float C, float R)>();
        internal readonly List<Slot> Head = new List<Slot>(), Cells = new List<Slot>();
        int next;
        float RowH(List<Slot> c, int i, float[] ws)
        {
            float h = 0;
            for (int k = 0; k < ws.Length && i + k < c.Count; k++) h = Math.Max(h, c[i + k].H(ws[k]));
            return h;
        }
        float RowP(List<Slot> c, int i, float[] ws, float x, float y)
        {
            var h = RowH(c, i, ws);
            for (int k = 0; k < ws.Length && i + k < c.Count; x += ws[k++]) c[i + k].Paint(x, y, ws[k], h);
            return h;
        }
        internal override float H(float w)
        {
            var ws = Widths(D, w);
            float h = 0;
            for (int i = 0; i < Head.Count; i += D.Count) h += RowH(Head, i, ws);
            for (int i = 0; i < Cells.Count; i += D.Count) h += RowH(Cells, i, ws);
            return h;
        }
        internal override void Paint(float x, float y, float w, float h) => Place(x, y, w, float.MaxValue);
        // The header rows open the table on every page it reaches; body rows follow while they fit.
        internal override (float, bool) Place(float x, float y, float w, float avail)
        {
            var ws = Widths(D, w);
            float u = 0, hh = 0;
            for (int i = 0; i < Head.Count; i += D.Count) hh += RowH(Head, i, ws);
            if (next < Cells.Count && hh + RowH(Cells, next, ws) > avail + 0.01f && !Top) return (0, false);
            Top = false;
            for (int i = 0; i < Head.Count; i += D.Count) u += RowP(Head, i, ws, x, y + u);
            for (; next < Cells.Count; next += D.Count)
            {
                if (u > hh && u + RowH(Cells, next, ws) > avail + 0.01f) return (u, false);
                u += RowP(Cells, next, ws, x, y + u);
            }
            next = 0;
            return (u, true);
        }
    }

    internal class Span
    {
        internal string T;
        internal int K; // 0 text, 1 current page number, 2 total pages
        internal TextStyle S = TextStyle.Default;
    }

    /// <summary>
    /// TextEl has no Place of its own, so a text block is placed whole and one that does not fit
    /// moves entirely to the next page; QuestPDF's text instead continues line by line across
    /// pages.
    /// </summary>
    internal class TextEl : El
    {
        internal readonly List<Span> Sp = new List<Span>();
        static readonly Dictionary<string, SKPaint> paints = new Dictionary<string, SKPaint>();
        static SKPaint Pt(TextStyle s)
        {
            s = s.Over(Def);
            float size = s.Size ?? 12;
            int weight = s.Weight ?? 400;
            string color = s.Color ?? "#000000", key = size + "|" + weight + "|" + color;
            if (!paints.TryGetValue(key, out var p))
                paints[key] = p = new SKPaint
                {
                    TextSize = size, IsAntialias = true, Color = SKColor.Parse(color),
                    Typeface = SKTypeface.FromFamilyName(null, (SKFontStyleWeight)weight, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
                };
            return p;
        }
        // Breaks the spans into lines of words at width w: each line's pieces, its width, height and ascent.
        List<(List<(string T, SKPaint P, float X)> R, float W, float H, float A)> Lay(float w)
        {
            var lines = new List<(List<(string T, SKPaint P, float X)> R, float W, float H, float A)>();
            var cur = new List<(string T, SKPaint P, float X)>();
            float x = 0, lw = 0, h = 0, a = 0;
            void Flush()
            {
                if (h == 0) { var p = Pt(Sp.Count > 0 ? Sp[0].S : TextStyle.Default); h = p.FontSpacing; a = -p.FontMetrics.Ascent; }
                lines.Add((cur, lw, h, a));
                cur = new List<(string T, SKPaint P, float X)>();
                x = lw = h = a = 0;
            }
            foreach (var s in Sp)
            {
                var p = Pt(s.S);
                var parts = (s.K == 1 ? Page.ToString() : s.K == 2 ? Total.ToString() : s.T ?? "").Split('\n');
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0) Flush();
                    foreach (var t in Regex.Split(parts[i].TrimEnd('\r'), @"(?<=\s)"))
                    {
                        if (t.Length == 0) continue;
                        float tw = p.MeasureText(t), vw = p.MeasureText(t.TrimEnd());
                        if (x > 0 && x + vw > w + 0.01f) Flush();
                        var n = cur.Count - 1;
                        if (n >= 0 && cur[n].P == p) cur[n] = (cur[n].T + t, p, cur[n].X);
                        else cur.Add((t, p, x));
                        lw = Math.Max(lw, x + vw);
                        x += tw;
                        h = Math.Max(h, p.FontSpacing);
                        a = Math.Max(a, -p.FontMetrics.Ascent);
                    }
                }
            }
            Flush();
            return lines;
        }
        internal override float H(float w) => Lay(w).Sum(l => l.H);
        internal override float W(float w) => Math.Min(w, Lay(w).Max(l => l.W));
        internal override void Paint(float x, float y, float w, float h)
        {
            if (Cv == null) return;
            foreach (var l in Lay(w))
            {
                foreach (var r in l.R) Cv.DrawText(r.T, x + r.X, y + l.A, r.P);
                y += l.H;
            }
        }
    }
}
