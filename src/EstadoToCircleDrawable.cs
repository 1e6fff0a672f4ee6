/*
 * Paints a filled circle with a black outline. The fill color depends on the state letter passed
 * to the constructor, using the same RGBA per letter as the color converter.
 */
using Microsoft.Maui.Graphics;

namespace mauiEVNOVIAAmaLlaves
{
    public class EstadoToCircleDrawable : IDrawable
    {
        private readonly string _estado;

        public EstadoToCircleDrawable(string estado)
        {
            _estado = estado;
        }

        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            // Unknown letters keep light gray because no case matches them; a null state also
            // falls through the switch without error.
            Color color = Colors.LightGray;
            switch (_estado)
            {
                case "B": color = Color.FromRgba(255, 255, 128, 255); break;
                case "L": color = Color.FromRgba(255, 255, 255, 255); break;
                case "D": color = Color.FromRgba(169, 169, 169, 255); break;
                case "O": color = Color.FromRgba(20, 255, 255, 255); break;
                case "S": color = Color.FromRgba(0, 128, 128, 255); break;
                case "R": color = Color.FromRgba(128, 255, 128, 255); break;
                case "C": color = Color.FromRgba(0, 192, 0, 255); break;
            }

            canvas.FillColor = color;
            canvas.StrokeColor = Colors.Black;
            canvas.StrokeSize = 1;

            // The radius is half the shorter side, so the circle fits inside the rect; a 40×30
            // rect gives radius 15, centered on the rect's middle.
            float radius = Math.Min(dirtyRect.Width, dirtyRect.Height) / 2;
            float centerX = dirtyRect.Center.X;
            float centerY = dirtyRect.Center.Y;

            // The fill is drawn first and the stroke second, so the outline lies on top of the
            // fill and stays visible.
            canvas.FillCircle(centerX, centerY, radius);
            canvas.DrawCircle(centerX, centerY, radius);
        }
    }
}
