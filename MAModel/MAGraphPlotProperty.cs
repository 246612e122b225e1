/*
 * Holds the display settings of one plotted curve (name, colour, ZedGraph symbol and dash style)
 * with a link back to the MAGraphPlot that owns it. The ComponentModel attributes make Color the
 * default property and Name read-only in a property grid.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZedGraph;

namespace MAModel
{
    [DefaultProperty("Color")]
    public class MAGraphPlotProperty
    {
        private string name = "";

        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        Color color;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        SymbolType symbol = SymbolType.None;

        public SymbolType Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        DashStyle lineStyle;

        public DashStyle LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }

        MAGraphPlot parentGraphPlotClass;

        /// <summary>
        /// Gives each new curve a random colour; the parameterless constructor leaves the colour
        /// empty and the owner null.
        /// </summary>
        public MAGraphPlotProperty(MAGraphPlot _graphPlotClass)
        {
            parentGraphPlotClass = _graphPlotClass;
            color = MAGlobalClass.GetRandomColor();
        }

        public MAGraphPlotProperty() { }

        public MAGraphPlot GetParentGraphPlotClass()
        {
            return parentGraphPlotClass;
        }
    }
}
