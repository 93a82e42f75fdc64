/*
 * WPF validation rule that accepts text parsing as an integer between Min and Max inclusive, and
 * otherwise reports a non-numeric or out-of-range message.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;

namespace FillBlank.ValidationRules
{
    public class CalibrationRangeRule : ValidationRule
    {
        #region Properties
        public int Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public int Max
        {
            get { return _max; }
            set { _max = value; }
        }

        private int _min;
        private int _max;
        #endregion

        public CalibrationRangeRule()
        {
        }
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            int input = 0;
            try
            {
                // An empty string skips parsing and is checked as 0. With Min 1 and Max 10, an
                // empty field therefore fails the range check.
                if (((string)value).Length > 0)
                    input = Int32.Parse((String)value);
            }
            catch (Exception e)
            {
                // Every parse failure lands here, including overflow. A non-string or null value
                // also ends up here, because its cast or its Length throws inside the try.
                return new ValidationResult(false, "Нечисловые символы " + e.Message);
            }

            if (input < Min || input > Max)
            {
                return
                      new ValidationResult(false,
                      "Введите число в диапозоне: " + Min + " - " + Max + ".");
            }
            return new ValidationResult(true, null);
        }
    }
}
