using ZedGraph;

namespace MAModel
{
    /// <summary>
    /// One time plot of a joint, a part or the coupler curve. The PopulateGraphPlot methods clear
    /// and refill its points; an MAGraphPlotProperty names it as its parent.
    /// </summary>
    public class MAGraphPlot
    {
        private PointPairList pointPairList = new PointPairList();

        public PointPairList PointPairList
        {
            get { return pointPairList; }
            set { pointPairList = value; }
        }
    }
}
