using UnityEngine;

namespace AFramework
{
    /// <summary>
    /// Mathematical class, math to shorter forms
    /// </summary>
    public static class M_Math
    {
        /// <summary>
        /// Simple factorial calculator
        /// </summary>
        /// <param name="n">number to calculate</param>
        /// <returns></returns>
        public static int Factorial(int n)
        {
            // Returns 1 for n of 0, 1 or any negative value, and int overflows past 12!.
            int a = 1;

            for (int i = 2; i <= n; i++)
            {
                a *= i;
            }

            return a;
        }

        //Stores factorials
        public static readonly int[] factorials = new int[8] { 1, 1, 2, 6, 24, 120, 720, 5040};

        /// <summary>
        /// Gets bezier distribution numbers in an array form
        /// </summary>
        /// <param name="itemCount">number of items to store (number of destinations + 1)</param>
        /// <param name="t">time given</param>
        /// <returns></returns>
        public static float[] GetBezier(int itemCount, float t)
        {
            // Bernstein weights for a curve with itemCount points; the table limits itemCount to
            // 8, e.g. itemCount 3, t 0.5 gives 0.25, 0.5, 0.25.
            float[] arr = new float[itemCount];
            
            for(int i = 0; i < itemCount; i++)
            {
                // The factorial division is integer division, which is exact for binomial
                // coefficients, so no precision is lost before the float multiply.
                arr[i] = factorials[itemCount - 1] / (factorials[i] * factorials[itemCount - 1 - i]) * (Mathf.Pow(1 - t, itemCount - 1 - i) * Mathf.Pow(t, i));
            }

            return arr;
        }
    }
}
