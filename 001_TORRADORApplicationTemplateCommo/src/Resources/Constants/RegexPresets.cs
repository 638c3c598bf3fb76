namespace TORRADOR.ApplicationTemplate.Common.Resources.Constants
{
    /// <summary>
    /// RegEx constants to be used accross the solution
    /// </summary>
    public static class RegexPresets
    {
        /// <summary>
        /// Best used to force 3-digit max, positive whole numbers (including zero) 
        /// </summary>
        public const string PositiveWholeUpToThreeDigitsNumbers = @"^\d(\d)?(\d)?$";

        /// <summary>
        /// Best used for allowing whole numbers of any length. Valid entries are 0 or a
        /// non-zero digit, optionally preceded by '-', followed by any digits (e.g. 0, 7, -123).
        /// Leading zeros, '+' and '-0' are not valid (e.g. 00, 01, -04, +5, -0).
        /// </summary>
        public const string WholeUpToMaxDigitsNumbers = @"(^[0]{1}$|^[-]?[1-9]{1}\d*$)";
    }
}
