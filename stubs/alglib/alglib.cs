// Replacement for ALGLIB (not served): the fitting, filtering, clustering and statistics routines
// the analytical functions call; polynomial fits and distributions come from MathNet.Numerics.
using System;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;

public static class alglib
{
    /// <summary>A fitted polynomial, coefficients from the constant term up.</summary>
    public class barycentricinterpolant
    {
        internal double[] coefficients;
    }

    public class polynomialfitreport
    {
        public double rmserror;
        public double maxerror;
    }

    public enum filtertype
    {
        mean,
        wmean,
        median
    }

    /// <summary>Least-squares fit of a polynomial with m terms (degree m-1), as ALGLIB counts them.</summary>
    public static void polynomialfit(double[] x, double[] y, int m, out int info, out barycentricinterpolant p, out polynomialfitreport rep)
    {
        int degree = Math.Max(0, Math.Min(m - 1, x.Length - 1));
        p = new barycentricinterpolant { coefficients = Fit.Polynomial(x, y, degree) };
        rep = new polynomialfitreport();
        double sum = 0, max = 0;
        for (int i = 0; i < x.Length; i++)
        {
            double e = Math.Abs(barycentriccalc(p, x[i]) - y[i]);
            sum += e * e;
            max = Math.Max(max, e);
        }
        rep.rmserror = x.Length == 0 ? 0 : Math.Sqrt(sum / x.Length);
        rep.maxerror = max;
        info = 1;
    }

    public static double barycentriccalc(barycentricinterpolant p, double t)
    {
        return Polynomial.Evaluate(t, p.coefficients);
    }

    /// <summary>
    /// Smooths y with a trailing window of the given width: each point becomes the mean, the
    /// linearly weighted mean (newest weighs most) or the median of itself and the points before it.
    /// </summary>
    public static void filterx(double[] y, filtertype type, int window, int start, int end, out double[] res)
    {
        int n = y.Length;
        int last = end < 0 ? n - 1 : Math.Min(end, n - 1);
        window = Math.Max(1, window);
        res = (double[])y.Clone();
        for (int i = Math.Max(0, start); i <= last; i++)
        {
            int from = Math.Max(0, i - window + 1);
            double[] part = new double[i - from + 1];
            Array.Copy(y, from, part, 0, part.Length);
            switch (type)
            {
                case filtertype.wmean:
                    double ws = 0, w = 0;
                    for (int k = 0; k < part.Length; k++) { ws += part[k] * (k + 1); w += k + 1; }
                    res[i] = ws / w;
                    break;
                case filtertype.median:
                    samplemedian(part, part.Length, out res[i]);
                    break;
                default:
                    res[i] = part.Average();
                    break;
            }
        }
    }

    /// <summary>
    /// k-means clustering of npoints rows of xy (nvars columns) into k clusters, best of restarts
    /// runs. c holds the centers as [nvars, k]; xyc the cluster of each point. info is 1 on success,
    /// -3 when there are fewer distinct points than clusters, -1 on bad arguments.
    /// </summary>
    public static void kmeansgenerate(double[,] xy, int npoints, int nvars, int k, int restarts, out int info, out double[,] c, out int[] xyc)
    {
        c = new double[nvars, Math.Max(k, 0)];
        xyc = new int[npoints];
        if (npoints < 1 || nvars < 1 || k < 1 || restarts < 1)
        {
            info = -1;
            return;
        }
        var distinct = Enumerable.Range(0, npoints).Select(i => Enumerable.Range(0, nvars).Select(j => xy[i, j]).ToArray())
            .GroupBy(r => string.Join(",", r)).Select(g => g.First()).ToList();
        if (distinct.Count < k)
        {
            info = -3;
            return;
        }
        var random = new Random(0);
        double best = double.MaxValue;
        for (int run = 0; run < restarts; run++)
        {
            double[][] centers = distinct.OrderBy(r => random.Next()).Take(k).Select(r => (double[])r.Clone()).ToArray();
            int[] assign = new int[npoints];
            bool changed = true;
            for (int iter = 0; changed && iter < 1000; iter++)
            {
                changed = false;
                for (int i = 0; i < npoints; i++)
                {
                    int nearest = 0;
                    double nd = double.MaxValue;
                    for (int j = 0; j < k; j++)
                    {
                        double d = 0;
                        for (int v = 0; v < nvars; v++) d += (xy[i, v] - centers[j][v]) * (xy[i, v] - centers[j][v]);
                        if (d < nd) { nd = d; nearest = j; }
                    }
                    if (iter == 0 || assign[i] != nearest) { changed = changed || assign[i] != nearest || iter == 0; assign[i] = nearest; }
                }
                for (int j = 0; j < k; j++)
                {
                    int count = 0;
                    double[] sum = new double[nvars];
                    for (int i = 0; i < npoints; i++)
                        if (assign[i] == j) { count++; for (int v = 0; v < nvars; v++) sum[v] += xy[i, v]; }
                    if (count > 0)
                        for (int v = 0; v < nvars; v++) centers[j][v] = sum[v] / count;
                }
            }
            double total = 0;
            for (int i = 0; i < npoints; i++)
                for (int v = 0; v < nvars; v++) total += (xy[i, v] - centers[assign[i]][v]) * (xy[i, v] - centers[assign[i]][v]);
            if (total < best)
            {
                best = total;
                for (int j = 0; j < k; j++)
                    for (int v = 0; v < nvars; v++) c[v, j] = centers[j][v];
                Array.Copy(assign, xyc, npoints);
            }
        }
        info = 1;
    }

    /// <summary>Sign test of the hypothesis that the median of x equals median.</summary>
    public static void onesamplesigntest(double[] x, int n, double median, out double bothtails, out double lefttail, out double righttail)
    {
        int above = 0, below = 0;
        for (int i = 0; i < n; i++)
        {
            if (x[i] > median) above++;
            else if (x[i] < median) below++;
        }
        int m = above + below;
        if (m == 0)
        {
            bothtails = lefttail = righttail = 1.0;
            return;
        }
        lefttail = Binomial.CDF(0.5, m, above);
        righttail = 1.0 - Binomial.CDF(0.5, m, above - 1);
        bothtails = Math.Min(1.0, 2 * Math.Min(lefttail, righttail));
    }

    /// <summary>Chi-square test of the hypothesis that the variance of x equals variance.</summary>
    public static void onesamplevariancetest(double[] x, int n, double variance, out double bothtails, out double lefttail, out double righttail)
    {
        if (n < 2 || variance <= 0)
        {
            bothtails = lefttail = righttail = 1.0;
            return;
        }
        double mean = x.Take(n).Average();
        double s = x.Take(n).Sum(v => (v - mean) * (v - mean)) / (n - 1);
        double stat = (n - 1) * s / variance;
        lefttail = ChiSquared.CDF(n - 1, stat);
        righttail = 1.0 - lefttail;
        bothtails = Math.Min(1.0, 2 * Math.Min(lefttail, righttail));
    }

    public static void samplemedian(double[] x, int n, out double median)
    {
        if (n <= 0)
        {
            median = 0;
            return;
        }
        double[] sorted = x.Take(n).OrderBy(v => v).ToArray();
        median = n % 2 == 1 ? sorted[n / 2] : 0.5 * (sorted[n / 2 - 1] + sorted[n / 2]);
    }

    /// <summary>The p-th percentile (0..1) with linear interpolation between order statistics.</summary>
    public static void samplepercentile(double[] x, int n, double p, out double v)
    {
        if (n <= 0)
        {
            v = 0;
            return;
        }
        double[] sorted = x.Take(n).OrderBy(a => a).ToArray();
        double t = p * (n - 1);
        int i = (int)Math.Floor(t);
        if (i >= n - 1)
        {
            v = sorted[n - 1];
            return;
        }
        v = sorted[i] + (t - i) * (sorted[i + 1] - sorted[i]);
    }

    /// <summary>Mean, unbiased variance, skewness and excess kurtosis of x.</summary>
    public static void samplemoments(double[] x, out double mean, out double variance, out double skewness, out double kurtosis)
    {
        int n = x.Length;
        mean = variance = skewness = kurtosis = 0;
        if (n == 0)
            return;
        mean = x.Average();
        if (n == 1)
            return;
        double m = mean;
        variance = x.Sum(v => (v - m) * (v - m)) / (n - 1);
        double sigma = Math.Sqrt(variance);
        if (sigma == 0)
            return;
        skewness = x.Sum(v => Math.Pow((v - m) / sigma, 3)) / n;
        kurtosis = x.Sum(v => Math.Pow((v - m) / sigma, 4)) / n - 3.0;
    }
}
