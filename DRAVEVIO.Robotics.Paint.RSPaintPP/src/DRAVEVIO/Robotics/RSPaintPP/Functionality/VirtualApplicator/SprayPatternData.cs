/*
 * Loads a spray-pattern grid of up to 100 by 100 numbers from a text file and maps a flow value to
 * a display colour. The colour runs on a blue-cyan-green-yellow-red scale between the pattern's
 * smallest and largest values. The file constructor fills the grid row by row and records Max and
 * Min as it goes. elemColor depends on those two values, so it gives a graded result only for a
 * pattern that was loaded.
 */
using System;
using System.Drawing;
using System.IO;
using System.Globalization;


namespace DRAVEVIO.Robotics.RSPaintPP.Functionality.VirtualApplicator
{
    public class SprayPatternData
    {
        private bool _valid;
        private string _name;
        private double _max;
        private double _min;
        /// <summary>
        /// Fixed size; the first index is the line of the file and the second the value within that
        /// line. Entries that are not read stay zero.
        /// </summary>
        private double[,] _sPattern = new double[100, 100];

        /* Contructors */
        #region Constructors
        public SprayPatternData()
        {
            // An empty pattern has Max and Min both zero, so elemColor returns blue for zero,
            // white for any positive value and black for any negative one.
            _valid = false;
        }

        public SprayPatternData(string File)
        {
            _name = "";
            _max = 0;
            // These start values let the first number read replace Min. Max starts at zero, so a
            // file holding only negative values still reports Max 0.
            _min = double.MaxValue;
            int i, j;
            string[] temp;
            StreamReader fileReader = new StreamReader(File);

            // Parses with '.' as the decimal separator whatever the user's culture.
            NumberFormatInfo priceFormat = new NumberFormatInfo();
            priceFormat.NumberDecimalSeparator = ".";
            j = 0;
            try
            {
                // Reads at most 100 lines and ignores any beyond that. Each line is split on
                // spaces and tabs with empty pieces dropped, and its first 100 values are taken.
                while (!fileReader.EndOfStream && j < 100)
                {
                    temp = fileReader.ReadLine().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    for (i = 0; i < 100; i++)
                    {
                        // A line with fewer than 100 values, or a value that is not a number,
                        // throws, and the catch then marks the pattern invalid while rows already
                        // read stay in the grid. Rows past the end of a short file stay zero and
                        // are not counted in Max or Min.
                        _sPattern[j, i] = Convert.ToDouble(temp[i], priceFormat);
                        if (_sPattern[j, i] > _max) _max = _sPattern[j, i];
                        if (_sPattern[j, i] < _min) _min = _sPattern[j, i];
                    }
                    j++;
                }
                _valid = true;
            }
            catch (Exception)
            {
                _valid = false;
            }
            finally
            {
                fileReader.Close();
            }

        }
        #endregion // Constructors

        /* Parameters */
        #region Parameters

        /// <summary>
        /// Is the pattern valid
        /// </summary>
        public bool Valid { get { return _valid; } }

        public double this[int col, int row]
        {
            get
            {
                // Out-of-range indices give 0 instead of throwing.
                if (col >= 0 && col < 100 && row >= 0 && row < 100)
                    { return _sPattern[col, row]; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Pattern name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Maximum value in the pattern
        /// </summary>
        public double Max { get { return _max; } }

        /// <summary>
        /// Minimum value in the pattern
        /// </summary>
        public double Min { get { return _min; } }
        #endregion // Parameters

        /* Methods */
        #region Methods

        /// <summary>
        /// Returns the color to be used that represents a ceratin spraying flow
        /// </summary>
        public Color elemColor(double wert)
        {
            Color color;
            // Works with fractions from 0 to 1 for red, green and blue in f[0], f[1] and f[2].
            // Values below Min give black, and values more than 0.01% above Max give white.
            double[] f = new double[4];

            f[3] = 1.0f;
            if (wert < Min)
            {
                f[1] = 0;
                f[2] = 0;
                f[0] = 0;
            }
            else if ((Max == 0) && (wert == 0))
            {
                f[0] = 0;
                f[1] = 0;
                f[2] = 1;
            }
            else if (wert < (1.0001 * Max))
            {
                // a maps Min..Max onto -1..1. With Min 0 and Max 10, the values 0, 2.5, 5, 7.5 and
                // 10 give a = -1 (blue), -0.5 (cyan), 0 (green), 0.5 (yellow) and 1 (red), and
                // between these points one channel ramps linearly.
                double a = (Max > Min) ? (wert - Min) / (Max - Min) - 0.5 : -0.5;
                a *= 2;
                double arc = 2 * a * 3.1415926;
                if (a >= 0.5)
                {
                    f[0] = 1;
                    f[1] = 2 * (1 - a);
                    f[2] = 0;
                }
                else if (a >= 0)
                {
                    f[0] = 2 * a;
                    f[1] = 1;
                    f[2] = 0;
                }
                else if (a >= -0.5)
                {
                    f[0] = 0;
                    f[1] = 1;
                    f[2] = -2 * a;
                }
                else
                {
                    f[0] = 0;
                    f[1] = 2 * (a + 1);
                    f[2] = 1;
                }
                // Dims each channel by a factor between 0.95 and 1 that varies with a. At the five
                // points above the cosine term is 1, so those colours keep full brightness, while
                // a = 0.25 gives the lowest factor, 0.95.
                a = 0.975 + 0.025 * System.Math.Cos(2 * arc);
                f[0] = f[0] * a;
                f[1] = f[1] * a;
                f[2] = f[2] * a;
            }
            else
            {
                f[0] = 1;
                f[1] = 1;
                f[2] = 1;
            }
            // Converts each fraction to 0..255 by rounding to the nearest integer, and alpha is
            // always 255.
            color = Color.FromArgb(255, Convert.ToInt32(f[0] * 255), Convert.ToInt32(f[1] * 255), Convert.ToInt32(f[2] * 255));
            return color;
        }
        #endregion // Methods
    }
}
