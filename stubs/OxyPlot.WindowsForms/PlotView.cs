// Replacement for the OxyPlot.WindowsForms package (not served here): PlotView, a WinForms control that shows an
// OxyPlot PlotModel. Whenever it paints, OxyPlot.SkiaSharp's PNG exporter draws the model at the control's size
// and the picture is drawn onto the control.
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OxyPlot.SkiaSharp;

namespace OxyPlot.WindowsForms
{
    public class PlotView : Control
    {
        PlotModel model;

        public PlotView()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        public PlotModel Model
        {
            get => model;
            set { model = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (model == null || Width <= 0 || Height <= 0) return;
            using (var png = new MemoryStream())
            {
                PngExporter.Export(model, png, Width, Height, 96);
                png.Position = 0;
                using (var picture = new Bitmap(png)) e.Graphics.DrawImage(picture, 0, 0, Width, Height);
            }
        }
    }
}
