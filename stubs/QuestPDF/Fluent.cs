// Replacement for the QuestPDF package (the served 2026 line no longer hands its Canvas an SKCanvas): the fluent
// document API that 004_Evbefen's ReportLayout calls, and GeneratePdf, which writes the document through
// SkiaSharp's PDF backend (SKDocument.CreatePdf). The layout itself is in Layout.cs.
using System;
using System.Collections.Generic;
using System.IO;
using QuestPDF.Drawing;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace QuestPDF.Infrastructure
{
    /// <summary>
    /// Fluent calls build a tree of layout elements in which each IContainer is a Slot holding one
    /// element, and wrappers such as padding, alignment and borders return their inner slot.
    /// GeneratePdf composes the pages, then runs them twice: first with no canvas, only to count
    /// pages into El.Total, then onto an A4 PDF through SkiaSharp.
    /// </summary>
    public interface IContainer { }
    public interface IDocumentContainer { }
    public interface IDocument
    {
        DocumentMetadata GetMetadata();
        void Compose(IDocumentContainer container);
    }
    public enum ImageScaling { FitArea }
    public readonly struct Size
    {
        public float Width { get; }
        public float Height { get; }
        public Size(float width, float height) { Width = width; Height = height; }
    }
    // A style holds only what was set on it; the rest comes from the default style around the text.
    public class TextStyle
    {
        internal float? Size;
        internal int? Weight;
        internal string Color;
        public static TextStyle Default { get; } = new TextStyle();
        internal TextStyle With(float? size = null, int? weight = null, string color = null) => new TextStyle { Size = size ?? Size, Weight = weight ?? Weight, Color = color ?? Color };
        internal TextStyle Over(TextStyle d) => d.With(Size, Weight, Color);
    }
}

namespace QuestPDF.Helpers
{
    public class PageSize
    {
        public float Width { get; }
        public float Height { get; }
        public PageSize(float width, float height) { Width = width; Height = height; }
    }
    public static class PageSizes
    {
        public static PageSize A4 => new PageSize(595.4f, 842f);
    }
}

namespace QuestPDF.Fluent
{
    public static class TextStyleExtensions
    {
        public static TextStyle FontSize(this TextStyle style, float value) => style.With(size: value);
        public static TextStyle SemiBold(this TextStyle style) => style.With(weight: 600);
        public static TextStyle FontColor(this TextStyle style, string color) => style.With(color: color);
    }

    public class TextSpanDescriptor
    {
        internal readonly Span S;
        internal TextSpanDescriptor(Span s) { S = s; }
        public TextSpanDescriptor Style(TextStyle style) { S.S = style.Over(S.S); return this; }
        public TextSpanDescriptor FontSize(float value) { S.S = S.S.FontSize(value); return this; }
    }

    public class TextDescriptor
    {
        internal readonly TextEl T = new TextEl();
        TextSpanDescriptor Add(string text, int kind)
        {
            var s = new Span { T = text, K = kind };
            T.Sp.Add(s);
            return new TextSpanDescriptor(s);
        }
        public TextSpanDescriptor Span(string text) => Add(text, 0);
        public TextSpanDescriptor CurrentPageNumber() => Add(null, 1);
        public TextSpanDescriptor TotalPages() => Add(null, 2);
    }

    public class RowDescriptor
    {
        internal readonly RowEl R = new RowEl();
        IContainer Add(float c, float r)
        {
            var s = new Slot();
            R.D.Add((c, r));
            R.S.Add(s);
            return s;
        }
        public IContainer RelativeItem(float size = 1) => Add(0, size);
        public IContainer ConstantItem(float size) => Add(size, 0);
    }

    public class ColumnDescriptor
    {
        internal readonly ColEl C = new ColEl();
        public IContainer Item()
        {
            var s = new Slot();
            C.It.Add(s);
            return s;
        }
    }

    public class TableColumnsDefinitionDescriptor
    {
        internal List<(float C, float R)> D;
        public void ConstantColumn(float width) => D.Add((width, 0));
        public void RelativeColumn(float width = 1) => D.Add((0, width));
    }

    public class TableCellDescriptor
    {
        internal List<Slot> L;
        public IContainer Cell()
        {
            var s = new Slot();
            L.Add(s);
            return s;
        }
    }

    public class TableDescriptor : TableCellDescriptor
    {
        internal readonly TableEl T = new TableEl();
        internal TableDescriptor() { L = T.Cells; }
        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler) => handler(new TableColumnsDefinitionDescriptor { D = T.D });
        public void Header(Action<TableCellDescriptor> handler) => handler(new TableCellDescriptor { L = T.Head });
    }

    public class PageDescriptor
    {
        internal float M;
        internal readonly Slot Hd = new Slot(), Ct = new Slot(), Ft = new Slot();
        public void Margin(float value) => M = value;
        public IContainer Header() => Hd;
        public IContainer Content() => Ct;
        public IContainer Footer() => Ft;
    }

    internal class DocumentContainer : IDocumentContainer
    {
        internal readonly List<PageDescriptor> Pages = new List<PageDescriptor>();
    }

    public static class ElementExtensions
    {
        static IContainer Wrap(IContainer c, Wrap e) => ((Slot)c).Set(e).In;

        public static void Page(this IDocumentContainer document, Action<PageDescriptor> handler)
        {
            var p = new PageDescriptor();
            handler(p);
            ((DocumentContainer)document).Pages.Add(p);
        }
        public static void Element(this IContainer c, Action<IContainer> handler) => handler(c);
        public static IContainer Element(this IContainer c, Func<IContainer, IContainer> handler) => handler(c);
        public static IContainer PaddingVertical(this IContainer c, float value) => Wrap(c, new Pad { T = value, B = value });
        public static IContainer PaddingTop(this IContainer c, float value) => Wrap(c, new Pad { T = value });
        public static IContainer PaddingBottom(this IContainer c, float value) => Wrap(c, new Pad { B = value });
        public static IContainer PaddingLeft(this IContainer c, float value) => Wrap(c, new Pad { L = value });
        public static IContainer AlignCenter(this IContainer c) => Wrap(c, new Align { A = 0.5f });
        public static IContainer AlignRight(this IContainer c) => Wrap(c, new Align { A = 1 });
        public static IContainer ExtendHorizontal(this IContainer c) => Wrap(c, new Extend());
        public static IContainer Height(this IContainer c, float value) => Wrap(c, new Fixed { V = value });
        public static IContainer Border(this IContainer c, float value) => Wrap(c, new Border { L = value, T = value, R = value, B = value });
        public static IContainer BorderBottom(this IContainer c, float value) => Wrap(c, new Border { B = value });
        /// <summary>
        /// This casts the slot's owner to Border, so it works only straight after Border or
        /// BorderBottom and throws anywhere else, while QuestPDF accepts BorderColor on any
        /// container.
        /// </summary>
        public static IContainer BorderColor(this IContainer c, string color)
        {
            ((Border)((Slot)c).Owner).C = SKColor.Parse(color);
            return c;
        }
        public static IContainer DefaultTextStyle(this IContainer c, Func<TextStyle, TextStyle> handler) => Wrap(c, new DefStyle { F = handler });
        /// <summary>
        /// The scaling argument is ignored here, while QuestPDF scales the image by the
        /// ImageScaling it is given.
        /// </summary>
        public static void Image(this IContainer c, string filePath, ImageScaling scaling) =>
            ((Slot)c).Set(new Img { I = SKImage.FromEncodedData(File.ReadAllBytes(filePath)) });
        public static void Canvas(this IContainer c, Action<SKCanvas, Size> handler) => ((Slot)c).Set(new Draw { A = handler });
        public static void Row(this IContainer c, Action<RowDescriptor> handler)
        {
            var d = new RowDescriptor();
            handler(d);
            ((Slot)c).Set(d.R);
        }
        public static void Column(this IContainer c, Action<ColumnDescriptor> handler)
        {
            var d = new ColumnDescriptor();
            handler(d);
            ((Slot)c).Set(d.C);
        }
        public static void Table(this IContainer c, Action<TableDescriptor> handler)
        {
            var d = new TableDescriptor();
            handler(d);
            ((Slot)c).Set(d.T);
        }
        public static void Text(this IContainer c, Action<TextDescriptor> content)
        {
            var d = new TextDescriptor();
            content(d);
            ((Slot)c).Set(d.T);
        }
        public static TextSpanDescriptor Text(this IContainer c, object text)
        {
            var d = new TextDescriptor();
            ((Slot)c).Set(d.T);
            return d.Span(text?.ToString());
        }
    }

    public static class GenerateExtensions
    {
        // Lays the pages out twice: once to count them (for the total page number), then onto the PDF.
        public static void GeneratePdf(this IDocument document, string filePath)
        {
            var doc = new DocumentContainer();
            // GetMetadata is never called, so the PDF carries none of the document's metadata,
            // while QuestPDF writes it into the file.
            document.Compose(doc);
            El.Total = Run(doc, null);
            using (var file = File.Create(filePath))
            using (var stream = new SKManagedWStream(file))
            using (var pdf = SKDocument.CreatePdf(stream))
            {
                Run(doc, pdf);
                pdf.Close();
            }
        }

        static int Run(DocumentContainer doc, SKDocument pdf)
        {
            int n = 0;
            var size = PageSizes.A4;
            foreach (var p in doc.Pages)
                for (bool done = false; !done;)
                {
                    El.Page = ++n;
                    El.Cv = pdf?.BeginPage(size.Width, size.Height);
                    float m = p.M, w = size.Width - 2 * m, hh = p.Hd.H(w), fh = p.Ft.H(w);
                    p.Hd.Paint(m, m, w, hh);
                    p.Ft.Paint(m, size.Height - m - fh, w, fh);
                    El.Top = true;
                    done = p.Ct.Place(m, m + hh, w, size.Height - 2 * m - hh - fh).Item2;
                    pdf?.EndPage();
                }
            El.Cv = null;
            return n;
        }
    }
}
