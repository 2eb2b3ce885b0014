using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.DB2Utility
{
    /// <summary>
    /// Predictive Space Usage Algorithm.
    /// </summary>
    public class PredictiveSpaceUsageAlgorithm
    {
        public double AverageX
        {
            get;
            private set;
        }
        
        public double AverageY
        {
            get;
            private set;
        }
    
        public double B0
        {
            get;
            private set;
        }
        
        public double B1
        {
            get;
            private set;
        }

        public PredictiveSpaceUsageAlgorithm()
        {
        }
        
        private double[] GetYEstimatedLine(double[] x, double[] y)
        {
            if (x == null || y == null || x.Length == 0 || y.Length == 0)
            {
                throw new System.ApplicationException("input arrays should not be empty.");
            }

            if (x.Length != y.Length)
            {
                throw new System.IndexOutOfRangeException("X-axis and Y-axis arrays should has the same lenght.");
            }
            
            AverageX = Average(x);
            
            int n            = x.Length;
            double[] yHat    = new double[n];
            
            // Calculate the slope.
            double top    = 0;
            double bottom = 0;

            for (int i = 0; i < n; i++)
            {
                // This sums (x - mean x) * y rather than (x - mean x) * (y - mean y). Both give
                // the same total, because the deviations of x from their mean always sum to zero.
                top += (x[i] - AverageX) * y[i];
            }
            
            for (int i = 0; i < n; i++)
            {
                bottom += (x[i] - AverageX) * (x[i] - AverageX);
            }
            
            // A bottom of zero means every x is equal, so the slope is undefined. Setting B1 to 0
            // keeps this from dividing by zero, and the result becomes a flat line at the mean of
            // y.
            if (bottom == 0 || top == 0)
            {
                B1 = 0;
            }
            else
            {
                B1 = top / bottom;
            }
            
            // Calculate the intercept.
            AverageY = Average(y);
            // Worked example: x = {1, 2, 3}, y = {2, 4, 6} gives mean x 2 and mean y 4, top 8 and
            // bottom 2, so B1 = 2 and B0 = 4 - 2 * 2 = 0.
            B0 = AverageY - B1 * AverageX;
            
            // Calculate estimated Y.
            for (int i = 0; i < n; i++)
            {
                yHat[i] = B0 + B1 * x[i];
            }
            return yHat;
        }
        
        private double Average(double[] array)
        {
            int n       = array.Length;
            
            if (n == 0)
            {
                return 0;
            }
            
            double total = 0;
            foreach (double o in  array)
            {
                     total += o;
            }
            
            return total/n;
        }
        
        /// <summary>
        /// Calculates max value for X-axis by known Y-axis value.
        /// <param name="maxYAxis">The Y-axis value.</param>
        /// </summary>
        /// <returns>Parameter of maximal X-axis.</returns>
        public double GetMaximalXAxisParameter(double maxYAxis)
        {
            // With no slope the line never reaches a chosen y, so this returns 0 instead of
            // dividing by zero. A caller cannot tell that 0 apart from a real answer of 0.
            if (B1 == 0)
            {
                return 0;
            }
            
            // Worked example: B0 = 0, B1 = 2 and maxYAxis = 10 give an x of 5. A negative slope
            // can give an x that lies before the measured range.
            return (maxYAxis - B0) / B1;
        }
        
        /// <summary>
        /// Calculates max value for Y-axis by known X-axis value.
        /// <param name="maxXAxis">The X-axis value.</param>
        /// </summary>
        /// <returns>Parameter of maximal Y-axis.</returns>
        public double GetMaximalYAxisParameter(double maxXAxis)
        {
            // A flat fit returns B0, which holds the mean of y.
            if (B1 == 0)
            {
                return B0;
            }
                
            return B0 + B1 * maxXAxis;
        }
        
        /// <summary>
        /// Calculates predictive value of Y-axis.
        /// </summary>
        /// <param name="measuredX">The measured X-axis array.</param>
        /// <param name="measuredY">The measured Y-axis array.</param>
        /// <returns>An array of predictive Y-axis value.</returns>
        public double[] GetYAxisLine(double[] measuredX, double[] measuredY)
        {
            return GetYEstimatedLine(measuredX, measuredY);
        }
        
        /// <summary>
        /// Calculates predictive value of Y-axis.
        /// </summary>
        /// <param name="measuredX">The measured X-axis array.</param>
        /// <param name="measuredY">The measured Y-axis array.</param>
        /// <returns>A list of predictive Y-axis value.</returns>
        public List<double> GetYAxisLineToList(double[] measuredX, double[] measuredY)
        {
            return GetYEstimatedLine(measuredX, measuredY).ToList();
        }
        
        /// <summary>
        /// Calculates predictive value of Y-axis.
        /// </summary>
        /// <param name="data">A list of measured Key = X and Value = Y.</param>
        /// <returns>An array of predictive Y-axis value.</returns>
        public List<double> GetYAxisLineToList(List<KeyValuePair<double, double>> data)
        {
            // The null and empty check is repeated here because a list with no entries would
            // otherwise only fail later, as empty arrays.
            if (data == null || data.Count == 0)
            {
                throw new System.ApplicationException("input arrays should not be empty.");
            }
            
            double[] measuredX = new double[data.Count];
            double[] measuredY = new double[data.Count];

            int pos = 0;
            foreach (KeyValuePair<double, double> kvp in data)
            {
                measuredX[pos] = kvp.Key;
                measuredY[pos] = kvp.Value;
                pos++;
            }
            
            return GetYEstimatedLine(measuredX, measuredY).ToList();
        }
        
        /// <summary>
        /// Calculates predictive value of Y-axis.
        /// </summary>
        /// <param name="data">Key (Key = DateTime and Value = X) and Value = Y.</param>
        /// <returns>An array of predictive Y-axis value.</returns>
        public List<double> GetYAxisLine(List<KeyValuePair<KeyValuePair<string, double>, double>> data)
        {
            if (data == null || data.Count == 0)
            {
                throw new System.ApplicationException("input arrays should not be empty.");
            }

            // Every date label is checked before any array is filled, so a bad entry throws before
            // a fit is made. The labels are never used in the fit itself.
            foreach (KeyValuePair<KeyValuePair<string, double>, double> c in data)
            {
                if (string.IsNullOrEmpty(c.Key.Key))
                {
                    throw new System.ApplicationException("input arrays should not has empty date time parameter.");
                }
            }

            double[] measuredX = new double[data.Count];
            double[] measuredY = new double[data.Count];

            int pos = 0;
            foreach (KeyValuePair<KeyValuePair<string, double>, double> kvp in data)
            {
                measuredX[pos] = kvp.Key.Value;
                measuredY[pos] = kvp.Value;
                pos++;
            }
            
            return GetYEstimatedLine(measuredX, measuredY).ToList();
        }
        
        /// <summary>
        /// Update predictive value of Y-axis.
        /// </summary>
        /// <param name="data">Input (Key (Key = DateTime and Value = X) and Value = Y) and output Value = Predictive Y-axis.</param>
        public void UpdateYAxisLine(ref List<KeyValuePair<KeyValuePair<string, double>, double>> data)
        {
            if (data == null || data.Count == 0)
            {
                throw new System.ApplicationException("input arrays should not be empty.");
            }

            foreach (KeyValuePair<KeyValuePair<string, double>, double> c in data)
            {
                if (string.IsNullOrEmpty(c.Key.Key))
                {
                    throw new System.ApplicationException("input arrays should not has empty date time parameter.");
                }
            }

            // The original date and x pairs are kept, and each measured y is replaced by the
            // fitted y at the same position. The caller's reference then points to the new list.
            List<KeyValuePair<KeyValuePair<string, double>, double>> returningData = new List<KeyValuePair<KeyValuePair<string, double>, double>>();

            double[] measuredX = new double[data.Count];
            double[] measuredY = new double[data.Count];
            double[] yHat      = new double[data.Count];
            int pos            = 0;

            foreach (KeyValuePair<KeyValuePair<string, double>, double> kvp in data)
            {
                measuredX[pos] = kvp.Key.Value;
                measuredY[pos] = kvp.Value;
                pos++;
            }
            
            yHat = GetYEstimatedLine(measuredX, measuredY);
            pos  = 0;
            
            // Match DateTime, Measured X with predictive Y.
            foreach (KeyValuePair<KeyValuePair<string, double>, double> kvp in data)
            {
                returningData.Add(new KeyValuePair<KeyValuePair<string, double>, double>(kvp.Key, yHat[pos]));
                pos++;
            }

            data = returningData;
        }
    }
}
