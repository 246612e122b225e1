/*
 * Finds one square axis range for a set of line segments, so a diagram is drawn with the same
 * scale on both axes. Each constructor collects every segment end's x and y, takes the smallest
 * and largest of all of them together, widens that range by 20% of each end's size and gives the
 * same range to both axes. The two-list constructor treats the lists as one and also enlarges a
 * small positive upper end. Results are left in the public fields and properties for the caller to
 * read.
 */
namespace VectorDiagramsV2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class Sort
    {
        //To find out the minimum and maximum cordinate amongst mulitiple objects in the graph before drawing to it.
        public double numXmax, numYmax, numYmin, numXmin;
       
        public double NumXmax
        { get { return numXmax; } set { numXmax = value; } }
        public double NumXmin
        { get { return numXmin; } set { numXmin = value; } }
        public double NumYmax
        { get { return numYmax; } set { numYmax = value; } }
        public double NumYmin
        { get { return numYmin; } set { numYmin = value; } }

        // Sorts for single graph
        public Sort(List<LineSegment> _list)
        {
            // An empty list throws IndexOutOfRangeException at the first x1[0] read. Sorting is
            // used only to pick each array's smallest and largest entries.
            double[] x1 = new double[_list.Count], x2 = new double[_list.Count];
            int count = 0;
            while (count < _list.Count)
            {

                x1[count] = _list[count].Point1.X;
                x2[count] = _list[count].Point2.X;
                count++;
            }
            Array.Sort(x1);
            Array.Sort(x2);
            double[] x = { x1[0], x1[_list.Count - 1], x2[0], x2[_list.Count - 1] };
            Array.Sort(x);
           
            double[] y1 = new double[_list.Count], y2 = new double[_list.Count];
            count = 0;
            while (count < _list.Count)
            {

                y1[count] = _list[count].Point1.Y;
                y2[count] = _list[count].Point2.Y;
                count++;
            }
            Array.Sort(y1);
            Array.Sort(y2);
           double[]y={y1[0],y1[_list.Count-1],y2[0],y2[_list.Count-1]};
           Array.Sort(y);
           // x and y extremes are pooled, so both axes get the same range.
           double[]xy={x[0],x[3],y[0],y[3]};
           Array.Sort(xy);
           // A margin of 20% of each extreme's size is added outward, for example extremes of -5
           // and 40 give an axis of -6 to 48, and 5 and 40 an axis of 4 to 48.
           numXmax = xy[3] + 0.2 * Math.Abs(xy[3]);
           numXmin = xy[0] - 0.2 * Math.Abs(xy[0]);
           // An extreme of exactly 0 gets no margin from the step above, so it is pushed out by
           // 20% of the other end: extremes 0 and 40 give -9.6 to 48. If both extremes are 0, the
           // range stays 0 to 0.
           if (numXmin == 0) numXmin -= 0.2* numXmax;
           if (numXmax == 0) numXmax -= 0.2* numXmin;
           numYmax = numXmax;
           numYmin = numXmin;
            

        }

        // Sorts for 2 graphs.
        public Sort(List <LineSegment > list1 , List<LineSegment>list2)
        {
            // countA walks the combined arrays while countB walks list1 and countC walks list2, so
            // list1's entries come first; countB and countC are reset before each of the four
            // passes.
            int countA = 0, countB = 0, countC = 0;

            double[] x1 = new double[(list1.Count) + (list2.Count)], x2 = new double[(list1.Count) + (list2.Count)];
            double[] y1 = new double[(list1.Count) + (list2.Count)], y2 = new double[(list1.Count) + (list2.Count)];

            for (countA = 0; countA < (list1.Count) + (list2.Count); countA++)
            {
                if (countA < list1.Count)
                {
                    x1[countA] = list1[countB].point1.X;
                    countB++;
                }
                else
                {
                    x1[countA] = list2[countC].point1.X;
                    countC++;
                }
            }
            countB = 0;
            countC = 0;
                for (countA = 0; countA < (list1.Count) + (list2.Count); countA++)
            {
                if (countA < list1.Count)
                {
                    x2[countA] = list1[countB].point2.X;
                    countB++;
                }
                else
                {
                    x2[countA] = list2[countC].point2.X;
                    countC++;
                }
            }
            Array.Sort(x1);
            Array.Sort(x2);
            // If both lists are empty, x1[0] throws IndexOutOfRangeException; one empty list on
            // its own is fine.
            double[] x = { x1[0], x1[(list1.Count) + (list2.Count)-1], x2[0], x2[(list1.Count) + (list2.Count)-1] };
            Array.Sort(x);
            countB = 0;
            countC = 0;

            for (countA = 0; countA < (list1.Count) + (list2.Count); countA++)
            {
                if (countA < list1.Count)
                {
                    y1[countA] = list1[countB].point1.Y;
                    countB++;
                }
                else
                {
                    y1[countA] = list2[countC].point1.Y;
                    countC++;
                }
            }
            countB = 0;
            countC = 0;

            for (countA = 0; countA < (list1.Count) + (list2.Count); countA++)
            {
                if (countA < list1.Count)
                {
                    y2[countA] = list1[countB].point2.Y;
                    countB++;
                }
                else
                {
                    y2[countA] = list2[countC].point2.Y;
                    countC++;
                }
            }
            Array.Sort(y1);
            Array.Sort(y2);
            double[] y = { y1[0], y1[(list1.Count) + (list2.Count)-1], y2[0], y2[(list1.Count) + (list2.Count)-1] };
            Array.Sort(y);
            double[] xy = { x[0], x[3], y[0], y[3] };
            Array.Sort(xy);
            // Example with extremes -100 and 4: the margins give -120 and 4.8, and since 4.8 / 120
            // = 0.04 is under 0.05, the upper end becomes 48.
            numYmin = xy[0];
            numYmax = xy[3];
            numYmin = numYmin - 0.2 * Math.Abs(numYmin);
            numYmax = numYmax + 0.2 * Math.Abs(numYmax);
            // to make sure it doesnt end being the same value because it
            // messes up other things
            if (numYmin == 0) numYmin -= 0.2 * numYmax;
            if (numYmax == 0) numYmax -= 0.2 * numYmin;
           // When a positive upper bound is under 5% of the lower bound's size, it is scaled by ten.
           if (numYmax > 0 && numYmax / Math.Abs(numYmin) < 0.05) numYmax = 10 * numYmax; // forces the axis to be the same always
            numXmin = numYmin;
            numXmax = numYmax;
        }
 
       
    }

}
