/*
 * Holds one print-job record for storage, with the front and back sides kept as Side_db objects
 * rather than inside the main JSON. The PPF constructor copies every field and wraps each side,
 * and ToPPF rebuilds a PPF the same way in reverse. Both sides are left out of the record's own
 * JSON; Sides_JSON serializes them together into a zipped byte array instead. The computed
 * properties summarize the sides by reading the first separation of the front, falling back to the
 * back. Dispose lets go of the sides and the larger lists once the record is done.
 */
using DraviTix.Classes.Conversions;
using DraviTix.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DraviTix.Classes
{
    class PPF_db : IDisposable
    {
        //Difference between PPF Object and PPF_db Object is that _db contains the Front and Back as one objects as on the softproof server they are separated.
        //this constructor is used for instanciating a new PPF_db object.
        public PPF_db() { }

        //convertes a PPF Object into a PPF_db Object.
        public PPF_db(PPF ppf)
        {
            // Lists and Config are reference types, so they are shared with the source PPF rather
            // than copied; a change to one list shows up in both objects.
            _id = ppf._id;
            LogID = ppf.LogID;
            FileName = ppf.FileName;
            InputType = ppf.InputType;
            TransferPlateCurveData = ppf.TransferPlateCurveData;
            TransferFilmCurveData = ppf.TransferFilmCurveData;
            JobName = ppf.JobName;
            JobCode = ppf.JobCode;
            Customer = ppf.Customer;
            Artist = ppf.Artist;
            Copyright = ppf.Copyright;
            CreationTime = ppf.CreationTime;
            SheetLay = ppf.SheetLay;
            PSExtentWidth = ppf.PSExtentWidth;
            PSExtentHeight = ppf.PSExtentHeight;
            AdmPlateWidth = ppf.AdmPlateWidth;
            AdmPlateHeight = ppf.AdmPlateHeight;
            SeparationNames = ppf.SeparationNames;
            SheetName = ppf.SheetName;
            SheetNumber = ppf.SheetNumber;
            Side = ppf.Side;
            Front = new Side_db(ppf.Front); //Instanciat also the _db versions of the sides.
            Back = new Side_db(ppf.Back);
            Date = ppf.Date;
            Config = ppf.Config;
            SchemeName = ppf.SchemeName;
            SchemeFormat = ppf.SchemeFormat;
            ClientIP = ppf.ClientIP;
            Pdf4PreviewPath = ppf.Pdf4PreviewPath;
        }

        //convertes a PPF_db Object into a PPF Object. This is the preferd way to go as only the ppf back has to be sent to the client an not both the PPF_db and the PPF.
        public PPF ToPPF()
        {
            // Front?.ToSide() and Back?.ToSide() turn a missing side into null instead of
            // throwing.
            return new PPF
            {
                _id = _id,
                LogID = LogID,
                FileName = FileName,
                InputType = InputType,
                TransferPlateCurveData = TransferPlateCurveData,
                TransferFilmCurveData = TransferFilmCurveData,
                JobName = JobName,
                JobCode = JobCode,
                Customer = Customer,
                Artist = Artist,
                Copyright = Copyright,
                CreationTime = CreationTime,
                SheetLay = SheetLay,
                PSExtentWidth = PSExtentWidth,
                PSExtentHeight = PSExtentHeight,
                AdmPlateWidth = AdmPlateWidth,
                AdmPlateHeight = AdmPlateHeight,
                SeparationNames = SeparationNames,
                SheetName = SheetName,
                SheetNumber = SheetNumber,
                Side = Side,
                Front = Front?.ToSide(),
                Back = Back?.ToSide(),
                Date = Date,
                Config = Config,
                SchemeName = SchemeName,
                SchemeFormat = SchemeFormat,
                ClientIP = ClientIP,
                Pdf4PreviewPath = Pdf4PreviewPath
            };
        }

        //clear memory at the end. This is important as the file can be big.
        public void Dispose()
        {
            // Front and Back are disposed but keep their references. SeparationNames and Config
            // are only set to null here, so a PPF that shares these lists still holds them.
            Front?.Dispose();
            Back?.Dispose();
            SeparationNames = null;
            Config = null;
        }

        //These are the values saved in the json for the PPF db
        public string _id { get; set; }
        public string LogID { get; set; }
        public string FileName { get; set; }
        public string InputType { get; set; }
        public List<double> TransferPlateCurveData { get; set; }
        public List<double> TransferFilmCurveData { get; set; }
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
        public string SheetName { get; set; }
        public string SheetNumber { get; set; }
        public string Side { get; set; }
        /// <summary>
        /// Front and Back are kept out of this record's JSON, and their content is carried by
        /// Sides_JSON.
        /// </summary>
        [JsonIgnore]
        public Side_db Front { get; set; }
        [JsonIgnore]
        public Side_db Back { get; set; }
        [JsonIgnore]
        public byte[] Sides_JSON { get { Sides_db db = new Sides_db(Front, Back); return MyZip.Create("sides", JsonConvert.SerializeObject(db)); } }
        public int Units
        {
            get
            {
                // Counts separations on both sides, and a missing side or a null separation list
                // adds 0. For example, 4 front and 4 back separations give 8.
                var result = 0;

                if (Front != null && Front.separations != null)
                    result += Front.separations.Count;

                if (Back != null && Back.separations != null)
                    result += Back.separations.Count;

                return result;
            }
        }
        public int Perfector
        {
            get
            {
                // Counts only the front separations, unlike Units. With 4 front and 4 back
                // separations, this gives 4.
                var result = 0;

                if (Front != null && Front.separations != null)
                    result += Front.separations.Count;

                return result;
            }
        }
        /// <summary>
        /// A null side or list makes the lifted comparison false, so the check falls through to the
        /// back. If neither side has a separation, the result is 50.
        /// </summary>
        public double FirstDPI { get { if (Front?.separations?.Count > 0) return Front.separations[0].DPI; else if (Back?.separations?.Count > 0) return Back.separations[0].DPI; return 50; } }
        /// <summary>
        /// Gives the size of the Keys list of the first separation, choosing it the same way as
        /// FirstDPI. If no separation exists, the result is 0.
        /// </summary>
        public int Keys { get { if (Front?.separations?.Count > 0) return Front.separations[0].Keys.Count; else if (Back?.separations?.Count > 0) return Back.separations[0].Keys.Count; return 0; } }
        /// <summary>
        /// Gives [width, height] of the first separation's image resolution, converted with ToInt.
        /// If no side has a separation, the list is empty, so callers must check Count before
        /// indexing.
        /// </summary>
        public List<int> resolution { get { if (Front?.separations?.Count > 0) return new List<int>() { Front.separations[0].ImageResolutionWidth.ToInt(), Front.separations[0].ImageResolutionHeight.ToInt() }; else if (Back?.separations?.Count > 0) return new List<int>() { Back.separations[0].ImageResolutionWidth.ToInt(), Back.separations[0].ImageResolutionHeight.ToInt() }; return new List<int>(); } }
        /// <summary>
        /// Same choice and empty-list case as resolution, but uses the image width and height.
        /// </summary>
        public List<int> size { get { if (Front?.separations?.Count > 0) return new List<int>() { Front.separations[0].ImageWidth.ToInt(), Front.separations[0].ImageHeight.ToInt() }; else if (Back?.separations?.Count > 0) return new List<int>() { Back.separations[0].ImageWidth.ToInt(), Back.separations[0].ImageHeight.ToInt() }; return new List<int>(); } }
        public string Date { get; set; }
        public Models.Config Config { get; set; }
        public string SchemeName { get; set; }
        public string SchemeFormat { get; set; }
        public string ClientIP { get; set; }
        public string Pdf4PreviewPath { get; set; }
    }
}
