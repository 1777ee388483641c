using System;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// The editor-wide unit switch and the conversions that the unit fields call. Stored values are
    /// imperial: a ConvertIf method turns a typed metric value into its imperial unit, and a Convert
    /// method turns a stored imperial value into the metric unit shown. With IsMetric off both give
    /// the value as it is.
    /// </summary>
    public static class ExtensionMethods
    {
        public const float MetersPerFoot = 0.3048f;
        private const float CentimetersPerInch = 2.54f;
        private const float PoundsPerTonne = 2204.62f;
        private const float PsiPerMPa = 145.038f;
        private const float KPaPerPsf = 0.0478803f;
        private const float PsfPerKPa = 20.8854f;
        private const float PsiPerKPa = 0.145038f;

        public static bool IsMetric { get; set; } = false;

        /// <summary>m to ft.</summary>
        public static float ConvertIfMetric(this float value, bool incrementIfNeccesary) => IsMetric ? value / MetersPerFoot : value;

        /// <summary>ft to m.</summary>
        public static float ConvertMetrics(this float value, bool incrementIfNeccesary) => IsMetric ? value * MetersPerFoot : value;

        /// <summary>cm to in.</summary>
        public static float ConvertIfCentimeters(this float value) => IsMetric ? value / CentimetersPerInch : value;

        /// <summary>in to cm.</summary>
        public static float ConvertMetricsCentimeters(this float value, bool incrementIfNeccesary) => IsMetric ? value * CentimetersPerInch : value;

        /// <summary>t to lbs.</summary>
        public static float ConvertIfTons(this float value) => IsMetric ? value * PoundsPerTonne : value;

        /// <summary>lbs to t.</summary>
        public static float ConvertWeight(this float value, bool incrementIfNeccesary) => IsMetric ? value / PoundsPerTonne : value;

        /// <summary>MPa to psi.</summary>
        public static float ConvertIfMPa(this float value) => IsMetric ? value * PsiPerMPa : value;

        /// <summary>psi to MPa.</summary>
        public static float ConvertPressure(this float value) => IsMetric ? value / PsiPerMPa : value;

        /// <summary>psf to KPa.</summary>
        public static float ConvertPressureKPa(this float value) => IsMetric ? value * KPaPerPsf : value;

        /// <summary>KPa to psf when toPsf, else KPa to psi.</summary>
        public static float ConvertIfKPa(this float value, bool toPsf) => IsMetric ? value * (toPsf ? PsfPerKPa : PsiPerKPa) : value;

        /// <summary>Rounds to 4 decimals.</summary>
        public static float Trim(this float value) => (float)Math.Round(value, 4);

        /// <summary>Rounds to a whole number.</summary>
        public static float TrimAll(this float value) => (float)Math.Round(value);
    }
}
