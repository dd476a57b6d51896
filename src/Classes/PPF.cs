/*
 * Holds one print job: identifiers and log id, transfer curves, descriptive job data, and a Front
 * and a Back Side with their separations. The computed properties read the first separation of
 * Front and fall back to Back when Front has none, returning 0 or an empty list when neither side
 * has any. Dispose is a plain method, not an IDisposable implementation; it disposes both sides
 * and drops the separation names and config.
 */
using System;
using System.Collections.Generic;
using DraviTix.Classes.Config;
using DraviTix.Classes.DB;
using DraviTix.Models;

namespace DraviTix.Classes
{
    public class PPF
    {
        public void Dispose()
        {
            Front?.Dispose();
            Back?.Dispose();
            SeparationNames = null;
            Config = null;
        }
        public string _id { get; set; }
        public string LogID { get; set; }
        public string FileName { get; set; }
        public string InputType { get; set; }

        public List<Double> TransferPlateCurveData { get; set; }
        public List<Double> TransferFilmCurveData { get; set; }

        #region main page
        public string JobName { get; set; }
        public string JobCode { get; set; }
        public string Customer { get; set; }
        public string Artist { get; set; }
        public string Copyright { get; set; }
        public string CreationTime { get; set; }
        public string SheetLay { get; set; }
        public double PSExtentWidth { get; set; }
        public double PSExtentHeight { get; set; }
        public double AdmPlateWidth { get; set; }
        public double AdmPlateHeight { get; set; }
        public List<string> SeparationNames { get; set; }
        #endregion

        #region second page
        public string SheetName { get; set; }
        public string SheetNumber { get; set; }
        public string Side { get; set; }


        public Side Front { get; set; }
        public Side Back { get; set; }


        /// <summary>
        /// Counts separations on both sides, with null sides or lists adding nothing; for example,
        /// 4 on Front and 2 on Back gives 6.
        /// </summary>
        public int Units
        {
            get
            {
                int _count = 0;
                if (Front?.separations?.Count > 0)
                    _count += Front.separations.Count;
                if (Back?.separations?.Count > 0)
                    _count += Back.separations.Count;

                return _count;
            }
        }

        /// <summary>
        /// Counts only the Front separations, giving 0 when Front or its list is null or empty,
        /// even if Back has separations.
        /// </summary>
        public int Perfector
        {
            get
            {
                if (Front?.separations?.Count > 0)
                    return Front.separations.Count;
                return 0;
            }
        }
        /// <summary>
        /// Keys is set by the coverage step in ModifyPPFBySettings, so this count reflects that
        /// step's result for the first separation.
        /// </summary>
        public int Keys
        {
            get
            {
                if (Front?.separations?.Count > 0)
                    return Front.separations[0].Keys.Count;
                else
                    if (Back?.separations?.Count > 0)
                    return Back.separations[0].Keys.Count;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Two entries, horizontal then vertical resolution of the first separation, each converted
        /// with ToInt.
        /// </summary>
        public List<int> resolution
        {
            get
            {
                if (Front?.separations?.Count > 0)
                    return new List<int>() { Front.separations[0].ImageResolutionWidth.ToInt(), Front.separations[0].ImageResolutionHeight.ToInt() };
                else
                    if (Back?.separations?.Count > 0)
                    return new List<int>() { Back.separations[0].ImageResolutionWidth.ToInt(), Back.separations[0].ImageResolutionHeight.ToInt() };
                else
                    return new List<int>();
            }
        }
        /// <summary>
        /// Width then height of the first separation; these are the values RotateImage swaps on
        /// quarter turns.
        /// </summary>
        public List<int> size
        {
            get
            {
                if (Front?.separations?.Count > 0)
                    return new List<int>() { Front.separations[0].ImageWidth.ToInt(), Front.separations[0].ImageHeight.ToInt() };
                else
                    if (Back?.separations?.Count > 0)
                    return new List<int>() { Back.separations[0].ImageWidth.ToInt(), Back.separations[0].ImageHeight.ToInt() };
                else
                    return new List<int>();
            }
        }
        /// <summary>
        /// Same source as the first entry of size, returned as a single number.
        /// </summary>
        public int FirstSeparationWidth
        {
            get
            {
                if (Front?.separations?.Count > 0)
                    return Front.separations[0].ImageWidth.ToInt();
                else
                    if (Back?.separations?.Count > 0)
                    return Back.separations[0].ImageWidth.ToInt();
                else
                    return 0;
            }
        }

        /// <summary>
        /// Reads DPIOrg rather than DPI of the first separation.
        /// </summary>
        public int FirstSeparationDPIOrg
        {
            get
            {
                if (Front?.separations?.Count > 0)
                    return Front.separations[0].DPIOrg.ToInt();
                else
                    if (Back?.separations?.Count > 0)
                    return Back.separations[0].DPIOrg.ToInt();
                else
                    return 0;
            }
        }
        #endregion


        public string Date { get; set; }
        public DraviTix.Models.Config Config { get; set; }
        public string SchemeName { get; set; }
        public string SchemeFormat { get; set; }
        public string ClientIP { get; set; }
        public string Pdf4PreviewPath { get; set; }
    }
}
