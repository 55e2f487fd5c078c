/*
 * Turns the metadata embedded in an image into readable strings on an ImageItem, which is itself a
 * GenericDocumentItem. Each GetImageItem overload first gets a System.Drawing Image: it opens one
 * from a path, decodes one from bytes, or takes one passed in. GetImageMetaData then walks the
 * image's PropertyItems and sends each one, by its value type, to a Set...PropertyValue method.
 * That method switches on the tag id and stores either the raw number as text or a label that a
 * small lookup helper picks from the constants. Every value is written into this same instance,
 * which is also what the overloads return. A failure is logged and swallowed at each level, so a
 * bad tag leaves its property unset instead of stopping the scan.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using Logger;


namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Holds the parsed metadata as string properties plus four int dimensions, along with the code
    /// that fills them. The base class supplies the file-level members this class writes to, such
    /// as Name, FolderPath, Size, SizeOnDisk, Type and Created. Reusing one instance for a second
    /// image keeps every value that the second image does not overwrite.
    /// </summary>
    public class ImageItem:GenericDocumentItem
    {
        #region Class Fields
        /// <summary>
        /// Passed as the first argument to every LogError call, so each log entry names this class
        /// together with the method string given beside it.
        /// </summary>
        private const string CLASS_NAME = "ImageItem";
        #endregion
      
        #region Private Fields

        /// <summary>
        /// Every method here reports failures through this logger. Public methods never throw, so
        /// callers see null, false or an unchanged value where parsing failed.
        /// </summary>
        private ExceptionLogger m_objLogFile = new ExceptionLogger(string.Empty);
        /// <summary>
        /// -1 marks a dimension that was never read. CellHeight, CellWidth, ImageHeight and
        /// ImageWidth keep -1 unless tags 265, 264, 257 or 256 are found and their values fit in a
        /// 16-bit signed integer.
        /// </summary>
        private int m_CellHeight = -1;
        private int m_CellWidth = -1;
        private int m_ImageHeight = -1;
        private int m_ImageWidth = -1;
        #endregion

        #region Internal Constants

        /// <summary>
        /// GetGPSAltitudeRef returns these labels for a first byte of 0 or 1 in BYTE tag 5; any
        /// other byte gives null.
        /// </summary>
        internal const string ABOVE_SEA_LEVEL = "Above sea level";
        internal const string BELOW_SEA_LEVEL = "Below sea level";
        /// <summary>
        /// The GPS degree-minute-second builders search for this substring. A 0/0 rational formats
        /// as NaN, and any text containing it is replaced by "0".
        /// </summary>
        internal const string NAN = "NaN";
        /// <summary>
        /// GetFocalLength appends this unit after the quotient, giving text such as "50 mm (50 /
        /// 1)".
        /// </summary>
        internal const string MM = "mm";
        internal const string AV = "AV";
        internal const string EQUAL_TO = "=";
        /// <summary>
        /// Suffix for the values built by GetApertureValue, GetMaxApertureVal and GetShutterSpeed.
        /// For example, a rational of 30/10 becomes "AV = 3 APEX".
        /// </summary>
        internal const string APEX = "APEX";
        /// <summary>
        /// GetCustomRenderedString picks these labels for codes 0 and 1 of tag 41985.
        /// </summary>
        internal const string NORMAL_PROCESS = "Normal process";  
        internal const string CUSTOM_PROCESS = "Custom process";
        /// <summary>
        /// GetExifLightSource, GetMeteringModeString and GetSubjectDistanceRange each return this
        /// label for code 0.
        /// </summary>
        internal const string UNKNOWN = "Unknown";        
        /// <summary>
        /// Light source labels, which GetExifLightSource picks from the decimal code of SHORT tag
        /// 37384. A code without a case is returned as its own digits.
        /// </summary>
        internal const string DAYLIGHT = "Daylight";
        internal const string FLUORESCENT = "Fluorescent";
        internal const string TUNGSTEN = "Tungsten (incandescent light)";
        internal const string FLASH = "Flash";
        internal const string FINE_WEATHER = "Fine weather";
        internal const string CLOUDY_WEATHER = "Cloudy weather";
        internal const string SHADE = "Shade";
        internal const string DAYLIGHT_FLORESCENT_D5700_7100K = "Daylight fluorescent (D 5700 - 7100K)";
        internal const string DAY_WHITE_FLUORESCENT_N4600_5400K = "Day white fluorescent (N 4600 - 5400K)";
        internal const string COOL_WHITE_FLUORESCENT_W3900_4500K = "Cool white fluorescent (W 3900 - 4500K)";
        internal const string WHITE_FLUORESCENT_WW3200_3700K = "White fluorescent (WW 3200 - 3700K)";
        internal const string STANDARD_LIGHT_A = "Standard light A";
        internal const string STANDARD_LIGHT_B = "Standard light B";
        internal const string STANDARD_LIGHT_C = "Standard light C";
        internal const string D55 = "D55";
        internal const string D65 = "D65";
        internal const string D75 = "D75";
        internal const string D50 = "D50";
        internal const string ISO_STUDIO_TUNGSTEN = "ISO studio tungsten";
        internal const string OTHER_LIGHT_SOURCE = "Other light source";
        /// <summary>
        /// Labels for the one-letter GPS references N, S, E and W. GetGPSLatitudeRef,
        /// GetDestLatitudeRef and GetGPSLongitudeRef use them.
        /// </summary>
        internal const string NORTH_LATITUDE = "North latitude";
        internal const string SOUTH_LATITUDE = "South latitude";
        internal const string EAST_LONGITUDE = "East longitude";
        internal const string WEST_LONGITUDE = "West longitude";
        /// <summary>
        /// Unit labels for GetGPSDestDistanceRef's codes K, M and N. KNOTS is also returned by
        /// GetGPSSpeedRef for N.
        /// </summary>
        internal const string KILOMETERS = "Kilometers";
        internal const string MILES = "Miles";
        internal const string KNOTS = "Knots";
        /// <summary>
        /// GetGPSTrackRef, GetGPSDestBearingRef and GetGPSImageDirectionRef all map code T to
        /// TRUE_DIRECTION and code M to MAGNETIC_DIRECTION.
        /// </summary>
        internal const string TRUE_DIRECTION = "True direction";
        internal const string MAGNETIC_DIRECTION = "Magnetic direction";
        internal const string PER_HOUR = "per hour";
        /// <summary>
        /// GetGPSMeasureMode returns these labels for the ASCII codes "2" and "3".
        /// </summary>
        internal const string TwoDimensionalMeasurement = "2-dimensional measurement";
        internal const string ThreeDimensionalMeasurement = "3-dimensional measurement";
        /// <summary>
        /// GetColorSpaceString has only these two results: code 1 gives sRGB and any other code
        /// gives Uncalibrated.
        /// </summary>
        internal const string sRGB = "sRGB";
        internal const string Uncalibrated = "Uncalibrated";
        /// <summary>
        /// GetGPSDifferential returns these labels for codes 0 and 1 of SHORT tag 30.
        /// </summary>
        internal const string MEASUREMENT_WITHOUT_DIFFERENTIAL = "Measurement without differential correction";
        internal const string DIFFERENTIAL_CORRECTION_APPLIED = "Differential correction applied";
        /// <summary>
        /// GetSubjectDistanceRange returns these labels for codes 1 to 3. Code 0 gives UNKNOWN.
        /// </summary>
        internal const string MACRO = "Macro";
        internal const string CLOSE_VIEW = "Close view";
        internal const string DISTANT_VIEW = "Distant view";
        /// <summary>
        /// NORMAL answers code 0 for sharpness, saturation and contrast. SOFT and HARD answer codes
        /// 1 and 2 for both sharpness and contrast.
        /// </summary>
        internal const string NORMAL = "Normal";
        internal const string SOFT = "Soft";
        internal const string HARD = "Hard";
        /// <summary>
        /// GetSaturation returns these labels for codes 1 and 2.
        /// </summary>
        internal const string LOW_SATURATION = "Low saturation";
        internal const string HIGH_SATURATION = "High saturation";
        /// <summary>
        /// GetSceneCaptureType returns these labels for codes 0 to 3 of tag 41990.
        /// </summary>
        internal const string STANDARD = "Standard";
        internal const string LANDSCAPE = "Landscape";
        internal const string PORTRAIT = "Portrait";
        internal const string NIGHT_SCENE = "Night scene";
        /// <summary>
        /// GetGainControl returns these labels for codes 0 to 4 of tag 41991.
        /// </summary>
        internal const string NONE = "None";
        internal const string LOW_GAIN_UP = "Low gain up";
        internal const string HIGH_GAIN_UP = "High gain up";
        internal const string LOW_GAIN_DOWN = "Low gain down";
        internal const string HIGH_GAIN_DOWN = "High gain down";
        /// <summary>
        /// GetWhiteBalanceString returns these labels for codes 0 and 1 of tag 41987.
        /// </summary>
        internal const string AUTO_WHITE_BALANCE = "Auto white balance";
        internal const string MANUAL_WHITE_BALANCE = "Manual white balance";
        /// <summary>
        /// GetGPSStatus returns these labels for the ASCII letters A and V.
        /// </summary>
        internal const string MEASUREMENT_IN_PROGRESS = "Measurement is in progress";
        internal const string MEASUREMENT_INTEROPERABILITY = "Measurement is Interoperability";
        /// <summary>
        /// GetExposureProgramString returns these labels for codes 0 to 9 of tag 34850.
        /// </summary>
        internal const string NOT_DEFINED = "Not defined";
        internal const string MANUAL = "Manual";
        internal const string NORMAL_PROGRAM = "Normal program";
        internal const string APERTURE_PRIORITY = "Aperture Priority";
        internal const string SHUTTER_PRIORITY = "Shutter Priority";
        internal const string CREATIVE_PROGRAM = "Creative program";
        internal const string ACTION_PROGRAM = "Action program";
        internal const string PORTRAIT_MODE = "Portrait mode";
        internal const string LANDSCAPE_MODE = "Landscape mode";
        internal const string BULB = "Blub";
        /// <summary>
        /// GetYCbCrPositioningString returns these labels for codes 1 and 2 of tag 531.
        /// </summary>
        internal const string CENTERED = "Centered";
        internal const string COSITED = "CoSited";
        /// <summary>
        /// GetMeteringModeString returns these labels for codes 1 to 6 and 255.
        /// </summary>
        internal const string AVERAGE = "Average";
        internal const string CENTER_WEIGHTED_AVERAGE = "CenterWeightedAverage";
        internal const string SPOT = "Spot";
        internal const string MULTISPOT = "MultiSpot";
        internal const string PATTERN = "Pattern";
        internal const string PARTIAL = "Partial";
        internal const string OTHER = "Other";
        /// <summary>
        /// Flash labels, which GetFlashStatus picks after writing the status as four upper-case hex
        /// digits. For example, 25 is written as "0019" and gives "Flash fired, auto mode".
        /// </summary>
        internal const string FLASH_DID_NOT_FIRE = "Flash did not fire";
        internal const string FLASH_FIRED = "Flash fired";
        internal const string STROBE_RET_LIGHT_UNDETECTED = "Strobe return light not detected";
        internal const string STROBE_RET_LIGHT_DETECTED = "Strobe return light detected";
        internal const string FLASH_FIRED_COMPULSARY_FLASH_MODE = "Flash fired, compulsory flash mode";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_UNDETECTED = "Flash fired, compulsory flash mode, return light not detected";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_DETECTED = "Flash fired, compulsory flash mode, return light detected";
        internal const string FLASH_NOT_FIRED_COMP_FLASH_MODE = "Flash did not fire, compulsory flash mode";
        internal const string FLASH_NOT_FIRED_AUTO_MODE = "Flash did not fire, auto mode";
        internal const string FLASH_FIRED_AUTO_MODE = "Flash fired, auto mode";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED = "Flash fired, auto mode, return light not detected";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED = "Flash fired, auto mode, return light detected";
        internal const string NO_FLASH_FUNCTION = "No flash function";
        internal const string FLASH_FIRED_RED_EYE_REDUCTION_MODE = "Flash fired, red-eye reduction mode";
        internal const string FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED = "Flash fired, red-eye reduction mode, return light not detected";
        internal const string FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED = "Flash fired, red-eye reduction mode, return light detected";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE = "Flash fired, compulsory flash mode, red-eye reduction mode";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED = "Flash fired, compulsory flash mode, red-eye reduction mode, return light not detected";
        internal const string FLASH_NOT_FIRED = "Flash did not fire";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED = "Flash fired, compulsory flash mode, red-eye reduction mode, return light detected";
        internal const string FLASH_FIRED_AUTO_MODE_RED_EYE_REDUCTION_MODE = "Flash fired, auto mode, red-eye reduction mode";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED_RED_EYE_REDUCTION_MODE = "Flash fired, auto mode, return light not detected, red-eye reduction mode";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED_RED_EYE_REDUCTION_MODE = "Flash fired, auto mode, return light detected, red-eye reduction mode";
        /// <summary>
        /// GetFocalPlaneResolutionUnit returns these unit labels for codes 1 to 5.
        /// </summary>
        internal const string FOCAL_PLANE_RES_UNIT_NONE = "None";
        internal const string FOCAL_PLANE_RES_INCHES = "inches";
        internal const string FOCAL_PLANE_RES_CM = "cm";
        internal const string FOCAL_PLANE_RES_MM = "mm";
        internal const string FOCAL_PLANE_RES_UM = "um";
        /// <summary>
        /// Compression labels keyed by decimal code in GetCompression. JPEG is reached from both
        /// "7" and "99".
        /// </summary>
        internal const string COMPRESSION_UNCOMPRESSED = "Uncompressed";
        internal const string COMPRESSION_CCITT1D = "CCITT 1D";
        internal const string COMPRESSION_T4GROUP3_FAX = "T4/Group 3 Fax";
        internal const string COMPRESSION_T6GROUP4_FAX = "T6/Group 4 Fax";
        internal const string COMPRESSION_LZW = "LZW";
        internal const string COMPRESSION_JPEG_OLD_STYLE = "JPEG (old-style)";
        internal const string COMPRESSION_JPEG = "JPEG";
        internal const string COMPRESSION_JBIGCOLOR = "JBIG Color";
        internal const string COMPRESSION_ADOBE_DEFLATE = "Adobe Deflate";
        internal const string COMPRESSION_JBIGBW = "JBIG B&W";
        internal const string COMPRESSION_KODAK262 = "Kodak 262";
        internal const string COMPRESSION_NEXT = "Next";
        internal const string COMPRESSION_SONY_ARW = "Sony ARW Compressed";
        internal const string COMPRESSION_PACKED_RAW = "Packed RAW";
        internal const string COMPRESSION_SAMGSUNG_SRW = "Samsung SRW Compressed";
        internal const string COMPRESSION_CCIRLEW = "CCIRLEW";
        internal const string COMPRESSION_PACKBITS = "PackBits";
        internal const string COMPRESSION_THUNDERSCAN = "Thunderscan";
        internal const string COMPRESSION_KODAK_KDC = "Kodak KDC Compressed";
        internal const string COMPRESSION_IT8CTPAD = "IT8CTPAD";
        internal const string COMPRESSION_IT8LW = "IT8LW";
        internal const string COMPRESSION_IT8MP = "IT8MP";
        internal const string COMPRESSION_IT8BL = "IT8BL";
        internal const string COMPRESSION_PIXAR_FILM = "PixarFilm";
        internal const string COMPRESSION_PIXAR_LOG = "PixarLog";
        internal const string COMPRESSION_DEFLATE = "Deflate";
        internal const string COMPRESSION_DCS = "DCS";
        internal const string COMPRESSION_JBIG = "JBIG";
        internal const string COMPRESSION_SGILOG = "SGILog";
        internal const string COMPRESSION_SGILOG24 = "SGILog24";
        internal const string COMPRESSION_JPEG2000 = "JPEG 2000";
        internal const string COMPRESSION_NIKON_NEF = "Nikon NEF Compressed";
        internal const string COMPRESSION_JBIG2_TIFF_FX = "JBIG2 TIFF FX";
        internal const string COMPRESSION_MDI_BINARY = "Microsoft Document Imaging (MDI) Binary Level Codec";
        internal const string COMPRESSION_MDI_PROGRESSIVE = "Microsoft Document Imaging (MDI) Progressive Transform Codec";
        internal const string COMPRESSION_MDI_VECTOR = "Microsoft Document Imaging (MDI) Vector";
        internal const string COMPRESSION_LOSSY_JPEG = "Lossy JPEG";
        internal const string COMPRESSION_KODAK_DCR = "Kodak DCR Compressed";
        internal const string COMPRESSION_PENTAX_PEF = "Pentax PEF Compressed";
        /// <summary>
        /// GetFileSource returns these labels for codes 1 to 3, taken from the first byte of
        /// UNDEFINED tag 41728.
        /// </summary>
        internal const string FILE_SOURCE_FILM_SCANNER = "Film Scanner";
        internal const string FILE_SOURCE_REFLECTION_PRINT_SCANNER = "Reflection Print Scanner";
        internal const string FILE_SOURCE_DIGITAL_CAMERA = "Digital Camera";
        /// <summary>
        /// GetColorSpace returns these labels for codes 0 to 4 of the 32-bit tag 50970, which is a
        /// separate source from SHORT tag 40961.
        /// </summary>
        internal const string COLOR_SPACE_UNKNOWN = "Unknown";
        internal const string COLOR_SPACE_GRAY_GAMMA = "Gray Gamma 2.2";
        internal const string COLOR_SPACE_SRGB = "sRGB";
        internal const string COLOR_SPACE_ADOBE_RGB = "Adobe RGB";
        internal const string COLOR_SPACE_PRO_PHOTO_RGB = "ProPhoto RGB";
        internal const string SCENE_TYPE_DIRECTLY_PHOTOGRAPHED = "Directly photographed.";
        /// <summary>
        /// GetSensingMethod returns these labels for codes 1 to 8 of tag 37399.
        /// </summary>
        internal const string SENSING_METHOD_MONOCHROME = "Monochrome area";
        internal const string SENSING_METHOD_ONE_CHIP = "One-chip color area";
        internal const string SENSING_METHOD_TWO_CHIP = "Two-chip color area";
        internal const string SENSING_METHOD_THREE_CHIP = "Three-chip color area";
        internal const string SENSING_METHOD_COLOR_SEQUENTIAL = "Color sequential area";
        internal const string SENSING_METHOD_MONOCHROME_LINEAR = "Monochrome linear";
        internal const string SENSING_METHOD_TRILINEAR = "Trilinear";
        internal const string SENSING_METHOD_COLOR_SEQUENTIAL_LINEAR = "Color sequential linear";
        /// <summary>
        /// GetFillOrder returns these labels for codes 1 and 2 of tag 266.
        /// </summary>
        internal const string FILL_ORDER_NORMAL = "Normal";
        internal const string FILL_ORDER_RESERVED = "Reserved";
        /// <summary>
        /// GetGrayResponseUnit returns these scale strings for codes 1 to 5. For example, code 3
        /// gives "0.0001".
        /// </summary>
        internal const string GRAY_RESPONSE_UNIT_01 = "0.1";
        internal const string GRAY_RESPONSE_UNIT_001 = "0.01";
        internal const string GRAY_RESPONSE_UNIT_0001 = "0.0001";
        internal const string GRAY_RESPONSE_UNIT_1E05 = "1e-05";
        internal const string GRAY_RESPONSE_UNIT_1E06 = "1e-06";
        //Ink Set
        internal const string INKSET_CMYK = "CMYK";
        internal const string INKSET_NOT_CMYK = "Not CMYK";
        /// <summary>
        /// GetJPEGProc returns these labels for values 1 and 14 of tag 512.
        /// </summary>
        internal const string JPEG_PROC_BASELINE = "Baseline";
        internal const string JPEG_PROC_LOSSLESS = "Lossless";
        /// <summary>
        /// GetNewSubFileType picks these labels from lower-case hex text such as "0x1" or
        /// "0x10001".
        /// </summary>
        internal const string NEW_SUBFILE_TYPE_FULL_RES = "Full-resolution Image";
        internal const string NEW_SUBFILE_TYPE_REDUCED_RES = "Reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTIPAGE = "Single page of multi-page image";
        internal const string NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTI_PAGE_REDUCED_RES = "Single page of multi-page reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK = "Transparency mask";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES = "Transparency mask of reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_MULTI_PAGE = "Transparency mask of multi-page image";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES_MULTI_PAGE = "Transparency mask of reduced-resolution multi-page image";
        internal const string NEW_SUBFILE_TYPE_ALTERNATE_REDUCED_RES = "Alternate reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_INVALID = "Invalid";
        /// <summary>
        /// GetOrientation returns these labels for codes 1 to 8 of tag 274.
        /// </summary>
        internal const string ORIENTATION_HORZ = "Horizontal (normal)";
        internal const string ORIENTATION_MIRROR_HORZ = "Mirror horizontal";
        internal const string ORIENTATION_ROTATE_180 = "Rotate 180";
        internal const string ORIENTATION_MIRROR_VERT = "Mirror vertical";
        internal const string ORIENTATION_MIRROR_HORZ_ROTATE_270 = "Mirror horizontal and rotate 270 CW";
        internal const string ORIENTATION_ROTATE_90 = "Rotate 90 CW";
        internal const string ORIENTATION_MIRROR_HORZ_ROTATE_90 = "Mirror horizontal and rotate 90 CW";
        internal const string ORIENTATION_ROTATE_270 = "Rotate 270 CW";
        /// <summary>
        /// GetPhotometricInterp returns these labels for codes 0 to 6, 8 to 10 and four larger
        /// codes. Code 7 has no label.
        /// </summary>
        internal const string PHOTOMETRIC_INTERP_WHITE_ZERO = "WhiteIsZero";
        internal const string PHOTOMETRIC_INTERP_BLACK_ZERO = "BlackIsZero";
        internal const string PHOTOMETRIC_INTERP_RGB = "RGB";
        internal const string PHOTOMETRIC_INTERP_RGB_PALETTE = "RGB Palette";
        internal const string PHOTOMETRIC_INTERP_TRANSPARENCY_MASK = "Transparency Mask";
        internal const string PHOTOMETRIC_INTERP_CMYK = "CMYK";
        internal const string PHOTOMETRIC_INTERP_YCBCR = "YCbCr";
        internal const string PHOTOMETRIC_INTERP_CIELAB = "CIELab";
        internal const string PHOTOMETRIC_INTERP_ICCLAB = "ICCLab";
        internal const string PHOTOMETRIC_INTERP_ITULAB = "ITULab";
        internal const string PHOTOMETRIC_INTERP_COLOR_FILTER_ARRAY = "Color Filter Array";
        internal const string PHOTOMETRIC_INTERP_PIXAR_LOGL = "Pixar LogL";
        internal const string PHOTOMETRIC_INTERP_PIXAR_LOGLuv = "Pixar LogLuv";
        internal const string PHOTOMETRIC_INTERP_LINEAR_LAW = "Linear Raw";
        //planar
        internal const string PLANAR_CHUNKY = "Chunky";
        internal const string PLANAR_PLANAR = "Planar";
        //predictor
        internal const string PREDICTOR_NONE = "None";
        internal const string PREDICTOR_HORD_DIFF = "Horizontal differencing";
        //sample format
        internal const string SAMPLE_FORMAT_UNSIGNED = "Unsigned";
        internal const string SAMPLE_FORMAT_SIGNED = "Signed ";
        internal const string SAMPLE_FORMAT_FLOAT = "Float";
        internal const string SAMPLE_FORMAT_UNDEFINED = "Undefined ";
        internal const string SAMPLE_FORMAT_COMPLEX_INT = "Complex int";
        internal const string SAMPLE_FORMAT_COMPLEX_FLOAT = "Complex float";
        //t4 options
        internal const string T4OPTION_2DIMENSIONAL = "2-Dimensional encoding";
        internal const string T4OPTION_UNCOMPRESSED = "Uncompressed";
        internal const string T4OPTION_FILL_BITS_ADDED = "Fill bits added";
        //t6 options
        internal const string T6OPTION_UNCOMPRESSED = "Uncompressed";
        //thresholding
        internal const string THRESHOLDING_NO_DITHERING_HALFTONING = "No dithering or halftoning";
        internal const string THRESHOLDING_ORDERED_DITHER_HALFTONE = "Ordered dither or halftone";
        internal const string THRESHOLDING_RANDOMIZED_DITHER = "Randomized dither";
        /// <summary>
        /// Backing fields for the properties below. Each holds display text, either the raw value
        /// written as a decimal string or a label from the constants above. A field stays null
        /// until a matching tag is parsed or Clone copies a value in.
        /// </summary>
        private string m_FocalPlaneYResolution;
        private string m_ISOSpeedRatings;
        private string m_FocalPlaneXResolution;
        private string m_FocalPlaneResolutionUnit;
        private string m_DateTime;
        private string m_Compression;
        private string m_ExposureProgram;
        private string m_FileSource; 
        private string m_Flash;
        private string m_Artist;
        private string m_BitsPerSample;
        private string m_Copyright;
        private string m_CameraMake;
        private string m_CameraModel;
        private string m_Aperture;
        private string m_Brightness;
        private string m_ColorSpace;
        private string m_CompressedBitsPerPixel;
        private string m_ComponentConfiguration;
        private string m_DateTimeDigitized;
        private string m_SubSecTimeDigitized;
        private string m_DateTimeOriginal;
        private string m_SubSecTimeOriginal;
        private string m_SubSecTime;
        private string m_ExposureBiasValue;
        private string m_ExposureTime;
        private string m_FlashEngery;
        private string m_FocalLength;       
        private string m_FlashpixVersion;               
        private string m_LightSource;               
        /// <summary>
        /// Receives only a summary of the form "EXIF UNDEFINED (n)", where n is the byte count,
        /// never the bytes themselves.
        /// </summary>
        private string m_MakerNote;
        private string m_MaxApertureValue;
        private string m_MeteringMode;
        private string m_RelatedSoundFile;        
        private string m_SceneType;             
        private string m_SensingMethod;        
        private string m_ShutterSpeedValue;
        private string m_SpectralSensitivity;
        private string m_SubjectDistance;
        private string m_SubjectLocation;        
        private string m_UserComment;
        private string m_ExifVersion;
        private string m_ExtraSamples;                
        private string m_FillOrder;
        private string m_GPSAltitude;             
        private string m_GPSAltitudeRef;              
        private string m_GPSDestBearing;
        private string m_GPSDestBearingRef;        
        private string m_GPSDestDistance;        
        private string m_GPSDestDistanceRef;        
        private string m_GPSDestLatitude;
        private string m_GPSDestLatitudeRef;
        private string m_GPSDestLongitude;
        private string m_GPSDestLongitudeRef;
        private string m_GPSDOP;
        private string m_GPSMeasureMode;
        private string m_GPSStatus;
        private string m_GPSTimeStamp;        
        private string m_GPSImgDirection;        
        private string m_GPSImgDirectionRef;
        private string m_GpsLatitude;
        private string m_GPSLatitudeRef;
        private string m_GPSLongitude;
        private string m_GpsLongitudeRef;
        private string m_GPSMapDatum;        
        private string m_GPSSpeed;
        private string m_GPSSpeedRef;        
        private string m_GPSTrack;        
        private string m_GPSTrackRef;        
        private string m_GPSVersion;        
        private string m_GrayResponseUnit;                
        private string m_GPSDifferential;                        
        private string m_GPSDateStamp;        
        private string m_HalftoneHints;        
        private string m_HostComputer;                
        private string m_ImageDescription;                            
        private string m_InkNames;        
        private string m_InkSet;        
        private string m_JPEGProc;        
        private string m_JPEGRestartInterval;                
        private string m_NewSubfileType;                
        private string m_NumberOfInks;
        private string m_Orientation;
        private string m_PhotometricInterp;        
        private string m_PlanarConfig;        
        private string m_Predictor;         
        private string m_ResolutionUnit;                
        private string m_RowsPerStrip;         
        private string m_SampleFormat;         
        private string m_SamplesPerPixel;        
        private string m_SMaxSampleValue;        
        private string m_SMinSampleValue;        
        private string m_SoftwareUsed;        
        private string m_StripBytesCount;        
        private string m_StripOffsets;        
        private string m_SceneCaptureType;        
        private string m_Sharpness;        
        private string m_T4Option;        
        private string m_T6Option;         
        private string m_TargetPrinter;        
        private string m_ThreshHolding;        
        private string m_TileByteCounts;         
        private string m_TileLength;         
        private string m_TileOffset;         
        private string m_TileWidth;        
        private string m_TransferRange;        
        private string m_YCbCrPositioning;        
        private string m_ComponentsConfiguration;
        private string m_CustomRendered;
        private string m_WhiteBalance;
        private string m_GainControl; 
        private string m_Contrast;
        private string m_Saturation;
        private string m_FNumber;
        private string m_Interop;       
        private string m_IFD;     
        private string m_PixelXDimension;
        private string m_ExposureIndex; 
        private string m_PixelYDimension;
        private string m_GpsIFD;


        #endregion

        #region Public Properties

        /// <summary>
        /// Like every property here, the setter is internal, so code outside the assembly can read
        /// the parsed values but cannot change them.
        /// </summary>
        public string Artist
        {
            get { return m_Artist; }
            internal set { this.m_Artist = value; }
        }

        

        /// <summary>
        /// Filled from SHORT tag 41992 through GetContrast. Codes 0, 1 and 2 become Normal, Soft
        /// and Hard, and other codes stay as digits.
        /// </summary>
        public string Contrast
        {
            get { return m_Contrast; }
            internal set { this.m_Contrast = value; }
        }

        /// <summary>
        /// Filled from SHORT tag 258 with only the first value, as a decimal string. A tag that
        /// lists one value per channel keeps just the first.
        /// </summary>
        public string BitsPerSample
        {
            get { return m_BitsPerSample; }
            internal set { this.m_BitsPerSample = value; }
        }

        /// <summary>
        /// Filled from SHORT tag 265. It stays -1 when the tag is absent or its value exceeds
        /// 32767.
        /// </summary>
        public int CellHeight
        {
            get { return m_CellHeight; }
            internal set { this.m_CellHeight = value; }
        }

        public int CellWidth
        {
            get { return m_CellWidth; }
            internal set { this.m_CellWidth = value; }
        }

        /// <summary>
        /// Filled from SHORT tag 41985 through GetCustomRenderedString.
        /// </summary>
        public string CustomRendered
        {
            get { return m_CustomRendered; }
            internal set { this.m_CustomRendered = value; }
        }
        /// <summary>
        /// Filled from SHORT tag 259 through GetCompression. An unlisted code stays as its decimal
        /// text.
        /// </summary>
        public string Compression
        {
            get { return m_Compression; }
            internal set { this.m_Compression = value; }
        }

        public string Saturation
        {
            get { return m_Saturation; }
            internal set { this.m_Saturation = value; }
        }

        /// <summary>
        /// Filled from rational tag 33437. For example, 28/10 gives "f / 2.8 (28 / 10)", with the
        /// quotient in the current culture's number format.
        /// </summary>
        public string FNumber
        {
            get { return m_FNumber; }
            internal set { this.m_FNumber = value; }
        }

        public string Copyright
        {
            get { return m_Copyright; }
            internal set { this.m_Copyright = value; }
        }

        /// <summary>
        /// Raw text of ASCII tag 306, stored unparsed. The same text is also copied into the
        /// inherited Created property.
        /// </summary>
        public string DateTime
        {
            get { return m_DateTime; }
            internal set { this.m_DateTime = value; }
        }

        public string CameraMake
        {
            get { return m_CameraMake; }
            internal set { this.m_CameraMake = value; }
        }

        public string CameraModel
        {
            get { return m_CameraModel; }
            internal set { this.m_CameraModel = value; }
        }

        public string WhiteBalance
        {
            get { return m_WhiteBalance; }
            internal set { this.m_WhiteBalance = value; }
        }

        /// <summary>
        /// Filled from rational tag 37378 as "AV = &lt;quotient&gt; APEX".
        /// </summary>
        public string Aperture
        {
            get { return m_Aperture; }
            internal set { this.m_Aperture = value; }
        }

        /// <summary>
        /// Filled from rational tag 37379 as an unreduced "numerator / denominator" fraction, read
        /// unsigned.
        /// </summary>
        public string Brightness
        {
            get { return m_Brightness; }
            internal set { this.m_Brightness = value; }
        }

        /// <summary>
        /// Written by two tags: SHORT tag 40961 through GetColorSpaceString, and 32-bit tag 50970
        /// through GetColorSpace. Whichever appears later in PropertyItems wins.
        /// </summary>
        public string ColorSpace
        {
            get { return m_ColorSpace; }
            internal set { this.m_ColorSpace = value; }
        }

        public string CompressedBitsPerPixel
        {
            get { return m_CompressedBitsPerPixel; }
            internal set { this.m_CompressedBitsPerPixel = value; }
        }

        /// <summary>
        /// Comma-separated channel names built by GetComponentsConfiguration from UNDEFINED tag
        /// 37121, for example "Y,Cb,Cr,(0)".
        /// </summary>
        public string ComponentsConfiguration
        {
            get { return m_ComponentsConfiguration; }
            internal set { this.m_ComponentsConfiguration = value; }
        }

        public string DateTimeDigitized
        {
            get { return m_DateTimeDigitized; }
            internal set { this.m_DateTimeDigitized = value; }
        }

        public string SubSecTimeDigitized
        {
            get { return m_SubSecTimeDigitized; }
            internal set { this.m_SubSecTimeDigitized = value; }
        }

        public string DateTimeOriginal
        {
            get { return m_DateTimeOriginal; }
            internal set { this.m_DateTimeOriginal = value; }
        }

        public string SubSecTimeOriginal
        {
            get { return m_SubSecTimeOriginal; }
            internal set { this.m_SubSecTimeOriginal = value; }
        }

        public string SubSecTime
        {
            get { return m_SubSecTime; }
            internal set { this.m_SubSecTime = value; }
        }

        /// <summary>
        /// Filled from rational tag 37380, read as signed numbers, so a negative bias shows as, for
        /// example, "-1 / 3".
        /// </summary>
        public string ExposureBiasValue
        {
            get { return m_ExposureBiasValue; }
            internal set { this.m_ExposureBiasValue = value; }
        }

        public string ExposureIndex
        {
            get { return m_ExposureIndex; }
            internal set { this.m_ExposureIndex = value; }
        }

        public string ExposureProgram
        {
            get { return m_ExposureProgram; }
            internal set { this.m_ExposureProgram = value; }
        }

        /// <summary>
        /// Filled from rational tag 33434 as an unreduced fraction, for example "1 / 125".
        /// </summary>
        public string ExposureTime
        {
            get { return m_ExposureTime; }
            internal set { this.m_ExposureTime = value; }
        }

        /// <summary>
        /// Label from the first byte of tag 41728, or that byte's digits when GetFileSource has no
        /// case for it.
        /// </summary>
        public string FileSource
        {
            get { return m_FileSource; }
            internal set { this.m_FileSource =  value; }
        }

        public string GainControl
        {
            get { return m_GainControl; }
            internal set { this.m_GainControl = value; }
        }

        /// <summary>
        /// Backed by m_Flash. It is filled from SHORT tag 37385 through GetFlashStatus.
        /// </summary>
        public string FlashStatus
        {
            get { return m_Flash; }
            internal set { this.m_Flash = value; }
        }

        /// <summary>
        /// Filled from rational tag 41483 as a plain decimal quotient.
        /// </summary>
        public string FlashEnergy
        {
            get { return m_FlashEngery; }
            internal set { this.m_FlashEngery = value; }
        }

        /// <summary>
        /// Filled from rational tag 37386. For example, 50/1 gives "50 mm (50 / 1)".
        /// </summary>
        public string FocalLength
        {
            get { return m_FocalLength; }
            internal set { this.m_FocalLength = value; }
        }

        public string FocalPlaneResolutionUnit
        {
            get { return m_FocalPlaneResolutionUnit; }
            internal set { this.m_FocalPlaneResolutionUnit = value; }
        }

        public string FocalPlaneXResolution
        {
            get { return m_FocalPlaneXResolution; }
            internal set { this.m_FocalPlaneXResolution = value; }
        }

        public string FocalPlaneYResolution
        {
            get { return m_FocalPlaneYResolution; }
            internal set { this.m_FocalPlaneYResolution = value; }
        }

        public string FlashpixVersion
        {
            get { return m_FlashpixVersion; }
            internal set { this.m_FlashpixVersion = value; }
        }

        /// <summary>
        /// Decimal text of the 32-bit tag 34665. It is stored as given, not followed.
        /// </summary>
        public string IFD
        {
            get { return m_IFD; }
            internal set { this.m_IFD = value; }
        }

        public string Interop
        {
            get { return m_Interop; }
            internal set { this.m_Interop = value; }
        }

        /// <summary>
        /// Filled from the first SHORT value of tag 34855 as decimal text.
        /// </summary>
        public string ISOSpeedRatings
        {
            get { return m_ISOSpeedRatings; }
            internal set { this.m_ISOSpeedRatings = value; }
        }

        public string LightSource
        {
            get { return m_LightSource; }
            internal set { this.m_LightSource = value; }
        }

        /// <summary>
        /// Only the byte count of UNDEFINED tag 37500 is recorded here.
        /// </summary>
        public string MakerNote
        {
            get { return m_MakerNote; }
            internal set { this.m_MakerNote = value; }
        }

        public string MaxApertureValue
        {
            get { return m_MaxApertureValue; }
            internal set { this.m_MaxApertureValue = value; }
        }

        public string MeteringMode
        {
            get { return m_MeteringMode; }
            internal set { this.m_MeteringMode = value; }
        }

        /// <summary>
        /// Decimal text of 32-bit tag 40962. Because it stays a string, it has no 16-bit limit,
        /// unlike ImageWidth.
        /// </summary>
        public string PixelXDimension
        {
            get { return m_PixelXDimension; }
            internal set { this.m_PixelXDimension = value; }
        }

        public string PixelYDimension
        {
            get { return m_PixelYDimension; }
            internal set { this.m_PixelYDimension = value; }
        }

        public string RelatedSoundFile
        {
            get { return m_RelatedSoundFile; }
            internal set { this.m_RelatedSoundFile = value; }
        }

        public string SceneType
        {
            get { return m_SceneType; }
            internal set { this.m_SceneType = value; }
        }

        public string SensingMethod
        {
            get { return m_SensingMethod; }
            internal set { this.m_SensingMethod = value; }
        }

        /// <summary>
        /// Filled from rational tag 37377 as "AV = &lt;quotient&gt; APEX".
        /// </summary>
        public string ShutterSpeedValue
        {
            get { return m_ShutterSpeedValue; }
            internal set { this.m_ShutterSpeedValue = value; }
        }

        public string SpectralSensitivity
        {
            get { return m_SpectralSensitivity; }
            internal set { this.m_SpectralSensitivity = value; }
        }

        /// <summary>
        /// Set by rational tag 37382 as a quotient. SHORT tag 41996 writes a range label here only
        /// while the property is still null.
        /// </summary>
        public string SubjectDistance
        {
            get { return m_SubjectDistance; }
            internal set { this.m_SubjectDistance = value; }
        }

        public string SubjectLocation
        {
            get { return m_SubjectLocation; }
            internal set { this.m_SubjectLocation = value; }
        }

        public string UserComment
        {
            get { return m_UserComment; }
            internal set { this.m_UserComment = value; }
        }

        /// <summary>
        /// Bytes of UNDEFINED tag 36864 decoded with the system default encoding, with no trimming.
        /// </summary>
        public string ExifVersion
        {
            get { return m_ExifVersion; }
            internal set { this.m_ExifVersion = value; }
        }

        public string ExtraSamples
        {
            get { return m_ExtraSamples; }
            internal set { this.m_ExtraSamples = value; }
        }

        public string FillOrder
        {
            get { return m_FillOrder; }
            internal set { this.m_FillOrder = value; }
        }

        /// <summary>
        /// Filled from rational tag 6 as an unreduced fraction. The sign is carried separately in
        /// GPSAltitudeRef.
        /// </summary>
        public string GPSAltitude
        {
            get { return m_GPSAltitude; }
            internal set { this.m_GPSAltitude = value; }
        }

        /// <summary>
        /// Filled only from BYTE tag 5. It is null when the first byte is neither 0 nor 1.
        /// </summary>
        public string GPSAltitudeRef
        {
            get { return m_GPSAltitudeRef; }
            internal set { this.m_GPSAltitudeRef = value; }
        }

        public string GPSDestBearing
        {
            get { return m_GPSDestBearing; }
            internal set { this.m_GPSDestBearing = value; }
        }

        public string GPSDestBearingRef
        {
            get { return m_GPSDestBearingRef; }
            internal set { this.m_GPSDestBearingRef = value; }
        }

        public string GPSDestDistance
        {
            get { return m_GPSDestDistance; }
            internal set { this.m_GPSDestDistance = value; }
        }

        public string GPSDestDistanceRef
        {
            get { return m_GPSDestDistanceRef; }
            internal set { this.m_GPSDestDistanceRef = value; }
        }

        /// <summary>
        /// Same degrees-minutes-seconds text as GpsLatitude, because rational tag 20 is read by
        /// GetGPSLatitude.
        /// </summary>
        public string GPSDestLatitude
        {
            get { return m_GPSDestLatitude; }
            internal set { this.m_GPSDestLatitude = value; }
        }

        public string GPSDestLatitudeRef
        {
            get { return m_GPSDestLatitudeRef; }
            internal set { this.m_GPSDestLatitudeRef = value; }
        }

        public string GPSDestLongitude
        {
            get { return m_GPSDestLongitude; }
            internal set { this.m_GPSDestLongitude = value; }
        }

        public string GPSDestLongitudeRef
        {
            get { return m_GPSDestLongitudeRef; }
            internal set { this.m_GPSDestLongitudeRef = value; }
        }

        /// <summary>
        /// Filled from rational tag 11 as an unreduced fraction.
        /// </summary>
        public string GPSDOP
        {
            get { return m_GPSDOP; }
            internal set { this.m_GPSDOP = value; }
        }

        public string GPSMeasureMode
        {
            get { return m_GPSMeasureMode; }
            internal set { this.m_GPSMeasureMode = value; }
        }

        public string GPSStatus
        {
            get { return m_GPSStatus; }
            internal set { this.m_GPSStatus = value; }
        }

        public string GPSTimeStamp
        {
            get { return m_GPSTimeStamp; }
            internal set { this.m_GPSTimeStamp = value; }
        }

        /// <summary> Holds GPS IFD pointer)</summary>        
        public string GpsIFD
        {
            // Decimal text of the 32-bit tag 34853.
            get { return m_GpsIFD; }
            internal set { this.m_GpsIFD = value; }
        }

        /// <summary> Holds image direction) </summary>        
        public string GPSImgDirection
        {
            get { return m_GPSImgDirection; }
            internal set { this.m_GPSImgDirection = value; }
        }

        /// <summary> Holds reference for image direction (true or magnetic) </summary>        
        public string GPSImgDirectionRef
        {
            get { return m_GPSImgDirectionRef; }
            internal set { this.m_GPSImgDirectionRef = value; }
        }


        /// <summary> Holds Latitude</summary>
        public string GpsLatitude
        {
            // Text of the form "40° 26' 46.32" from rational tag 2, or "0" when a component was
            // 0/0.
            get { return m_GpsLatitude; }
            internal set { this.m_GpsLatitude = value; }
        }

        /// <summary> Holds latitude direction(North or South)</summary>
        public string GPSLatitudeRef
        {
            get { return m_GPSLatitudeRef; }
            internal set { this.m_GPSLatitudeRef = value; }
        }

        /// <summary> Holds longitude</summary>
        public string GPSLongitude
        {
            get { return m_GPSLongitude; }
            internal set { this.m_GPSLongitude = value; }
        }

        /// <summary> Holds longitude direction(East or West)</summary>
        public string GpsLongitudeRef
        {
            get { return m_GpsLongitudeRef; }
            internal set { this.m_GpsLongitudeRef = value; }
        }

        /// <summary> Holds geodetic survey data</summary>
        public string GPSMapDatum
        {
            get { return m_GPSMapDatum; }
            internal set { this.m_GPSMapDatum = value; }
        }

        /// <summary> Holds GPS receiver speed of movement </summary>
        public string GPSSpeed
        {
            // Unreduced fraction from rational tag 13. Its unit text is in GPSSpeedRef.
            get { return m_GPSSpeed; }
            internal set { this.m_GPSSpeed = value; }
        }

        /// <summary> Holds GPS receiver speed unit</summary>
        public string GPSSpeedRef
        {
            get { return m_GPSSpeedRef; }
            internal set { this.m_GPSSpeedRef = value; }
        }

        /// <summary> Holds direction of movement</summary>
        public string GPSTrack
        {
            get { return m_GPSTrack; }
            internal set { this.m_GPSTrack = value; }
        }

        /// <summary> Holds reference for direction of movement(true or magnetic) </summary>
        public string GPSTrackRef
        {
            get { return m_GPSTrackRef; }
            internal set { this.m_GPSTrackRef = value; }
        }

        /// <summary>Holds GPS tag version</summary>
        public string GPSVersion
        {
            // Four bytes from UNDEFINED tag 0 rendered in hex. For example, bytes 2, 2, 0, 0 give
            // "(2, 2, 0, 0)".
            get { return m_GPSVersion; }
            internal set { this.m_GPSVersion = value; }
        }

        /// <summary>Holds vertical scale for grayscale images with the BitsPerSample</summary>
        public string GrayResponseUnit
        {
            get { return m_GrayResponseUnit; }
            internal set { this.m_GrayResponseUnit = value; }
        }

        /// <summary>Holds GPS differential correction</summary>
        public string GPSDifferential
        {
            get { return m_GPSDifferential; }
            internal set { this.m_GPSDifferential = value; }
        }

        /// <summary>Holds UTC date of position fix</summary>
        public string GPSDateStamp
        {
            get { return m_GPSDateStamp; }
            internal set { this.m_GPSDateStamp = value; }
        }

        /// <summary>Holds TIFF 6) halftone hints</summary>
        public string HalftoneHints
        {
            get { return m_HalftoneHints; }
            internal set { this.m_HalftoneHints = value; }
        }

        /// <summary>Holds hardware or software used to generate the image</summary>
        public string HostComputer
        {
            get { return m_HostComputer; }
            internal set { this.m_HostComputer = value; }
        }

        /// <summary> Holds an image description</summary>
        public string ImageDescription
        {
            get { return m_ImageDescription; }
            internal set { this.m_ImageDescription = value; }
        }

        /// <summary>Holds an image height</summary>        
        public int ImageHeight
        {
            // Filled from 32-bit tag 257 through Convert.ToInt16. It stays -1 when the tag is
            // absent or the value exceeds 32767.
            get { return m_ImageHeight; }
            internal set { this.m_ImageHeight = value; }
        }

        /// <summary>Holds an image width</summary>
        public int ImageWidth
        {
            // Filled from 32-bit tag 256 under the same 16-bit limit, so it stays -1 for widths
            // above 32767.
            get { return m_ImageWidth; }
            internal set { this.m_ImageWidth = value; }
        }

        /// <summary>Holds the name of each ink used in a separated file</summary>
        public string InkNames
        {
            get { return m_InkNames; }
            internal set { this.m_InkNames = value; }
        }

        /// <summary>
        /// Filled from SHORT tag 332. Code 1 gives "CMYK", code 2 gives "Not CMYK", and other codes
        /// stay as digits.
        /// </summary>
        public string Inkset
        {
            get { return m_InkSet; }
            internal set { this.m_InkSet = value; }
        }

        /// <summary>Holds JPEG Process choice</summary>
        public string JPEGProc
        {
            get { return m_JPEGProc; }
            internal set { this.m_JPEGProc = value; }
        }

        /// <summary>Holds JPEG restart interval</summary>
        public string JPEGRestartInterval
        {
            get { return m_JPEGRestartInterval; }
            internal set { this.m_JPEGRestartInterval = value; }
        }

        /// <summary>
        /// Label chosen by GetNewSubFileType from 32-bit tag 254, or the decimal text when no label
        /// matches.
        /// </summary>
        public string NewSubfileType
        {
            get { return m_NewSubfileType; }
            internal set { this.m_NewSubfileType = value; }
        }

        public string NumberOfInks
        {
            get { return m_NumberOfInks; }
            internal set { this.m_NumberOfInks = value; }
        }

        /// <summary>
        /// Label from SHORT tag 274 through GetOrientation. For example, code 6 gives "Rotate 90
        /// CW".
        /// </summary>
        public string Orientation
        {
            get { return m_Orientation; }
            internal set { this.m_Orientation = value; }
        }

        public string PhotometricInterp
        {
            get { return m_PhotometricInterp; }
            internal set { this.m_PhotometricInterp = value; }
        }

        /// <summary>Holds how planar-format data are stored</summary>
        public string PlanarConfig
        {
            get { return m_PlanarConfig; }
            internal set { this.m_PlanarConfig = value; }
        }

        /// <summary>Holds a predictor to bt used with LZW compression</summary>
        public string Predictor
        {
            get { return m_Predictor; }
            internal set { this.m_Predictor = value; }
        }

        /// <summary>Holds a measurement unit for the PixelPerUnitX and PixelPerUnitY </summary>
        public string ResolutionUnit
        {
            get { return m_ResolutionUnit; }
            internal set { this.m_ResolutionUnit = value; }
        }

        /// <summary>Holds a number of rows per strip</summary>
        public string RowsPerStrip
        {
            get { return m_RowsPerStrip; }
            internal set { this.m_RowsPerStrip = value; }
        }

        /// <summary>Holds sample format </summary>
        public string SampleFormat
        {
            get { return m_SampleFormat; }
            internal set { this.m_SampleFormat = value; }
        }

        /// <summary>Holds samples per pixel</summary>
        public string SamplesPerPixel
        {
            get { return m_SamplesPerPixel; }
            internal set { this.m_SamplesPerPixel = value; }
        }

        /// <summary>Holds maximum sample value</summary>
        public string SMaxSampleValue
        {
            get { return m_SMaxSampleValue; }
            internal set { this.m_SMaxSampleValue = value; }
        }

        /// <summary>Holds minimum sample value</summary>
        public string SMinSampleValue
        {
            get { return m_SMinSampleValue; }
            internal set { this.m_SMinSampleValue = value; }
        }

        /// <summary>Holds software used</summary>
        public string SoftwareUsed
        {
            get { return m_SoftwareUsed; }
            internal set { this.m_SoftwareUsed = value; }
        }

        /// <summary>Holds size of grouped data</summary>
        public string StripBytesCount
        {
            // Decimal text of only the first 32-bit value of tag 279.
            get { return m_StripBytesCount; }
            internal set { this.m_StripBytesCount = value; }
        }

        /// <summary>Holds data offset</summary>
        public string StripOffsets
        {
            // Decimal text of only the first 32-bit value of tag 273.
            get { return m_StripOffsets; }
            internal set { this.m_StripOffsets = value; }
        }

        /// <summary>Holds type of scene</summary>
        public string SceneCaptureType
        {
            get { return m_SceneCaptureType; }
            internal set { this.m_SceneCaptureType = value; }
        }

        /// <summary>Holds sharpness of image</summary>
        public string Sharpness
        {
            get { return m_Sharpness; }
            internal set { this.m_Sharpness = value; }
        }

        /// <summary>Holds t4 options</summary>
        public string T4Option
        {
            get { return m_T4Option; }
            internal set { this.m_T4Option = value; }
        }

        /// <summary>Holds t6 options</summary>
        public string T6Option
        {
            get { return m_T6Option; }
            internal set { this.m_T6Option = value; }
        }

        /// <summary>Holds target printer to use with photometric </summary>
        public string TargetPrinter
        {
            get { return m_TargetPrinter; }
            internal set { this.m_TargetPrinter = value; }
        }

        /// <summary>Holds thresholding</summary>
        public string ThreshHolding
        {
            get { return m_ThreshHolding; }
            internal set { this.m_ThreshHolding = value; }
        }

        public string TileByteCounts
        {
            get { return m_TileByteCounts; }
            internal set { this.m_TileByteCounts = value; }
        }

        public string TileLength
        {
            get { return m_TileLength; }
            internal set { this.m_TileLength = value; }
        }

        public string TileOffset
        {
            get { return m_TileOffset; }
            internal set { this.m_TileOffset = value; }
        }

        public string TileWidth
        {
            get { return m_TileWidth; }
            internal set { this.m_TileWidth = value; }
        }

        /// <summary>Holds expanded color values for various samples</summary>
        public string TransferRange
        {
            get { return m_TransferRange; }
            internal set { this.m_TransferRange = value; }
        }

        /// <summary>
        /// Filled from SHORT tag 531. Code 1 gives Centered, code 2 gives CoSited, and other codes
        /// stay as digits.
        /// </summary>
        public string YCbCrPositioning
        {
            get { return m_YCbCrPositioning; }
            internal set { this.m_YCbCrPositioning = value; }
        }

        #endregion    

        #region Public Methods

        /// <summary>
        /// Copies the parsed values from source into this instance and returns true. A null source
        /// returns false. A source of another type makes the cast throw, and that exception is
        /// logged and also yields false. Inherited members such as Name, Size or Type are not
        /// copied here.
        /// </summary>
        public override bool Clone(object source)
        {
            try
            {
                // Uses a direct cast rather than "as": null passes through as null and is caught
                // by the check below, while any other type throws InvalidCastException into the
                // catch.
                ImageItem objTemp = (ImageItem)source;
                if (objTemp == null)
                    return false;

                // Strings are immutable, so copying references still leaves the two items
                // independent. A later parse on either item replaces references and does not alter
                // shared text.
                this.m_DateTime = objTemp.DateTime;
                this.m_FocalPlaneResolutionUnit = objTemp.FocalPlaneResolutionUnit;
                this.m_ISOSpeedRatings = objTemp.ISOSpeedRatings;
                this.m_FocalPlaneXResolution = objTemp.FocalPlaneXResolution;
                this.m_FocalPlaneYResolution = objTemp.FocalPlaneYResolution;
                this.m_Compression = objTemp.Compression;
                this.m_ExposureProgram = objTemp.ExposureProgram;
                this.m_FileSource = objTemp.FileSource;
                this.m_Flash = objTemp.FileSource;
                this.m_Artist = objTemp.Artist;
                this.m_BitsPerSample = objTemp.BitsPerSample;
                this.m_Copyright = objTemp.Copyright;
                this.m_CameraMake = objTemp.CameraMake;
                this.m_CameraModel = objTemp.CameraModel;
                this.m_Aperture = objTemp.Aperture;
                this.m_Brightness = objTemp.Brightness;
                this.m_ColorSpace = objTemp.ColorSpace;
                this.m_CompressedBitsPerPixel = objTemp.CompressedBitsPerPixel;
                this.m_ComponentConfiguration = objTemp.ComponentsConfiguration;
                this.m_DateTimeDigitized = objTemp.DateTimeDigitized;
                this.m_SubSecTimeDigitized = objTemp.SubSecTimeDigitized;
                this.m_DateTimeOriginal = objTemp.DateTimeOriginal;
                this.m_SubSecTimeOriginal = objTemp.SubSecTimeOriginal;
                this.m_SubSecTime = objTemp.SubSecTime;
                this.m_ExposureBiasValue = objTemp.ExposureBiasValue;
                this.m_ExposureTime = objTemp.ExposureTime;
                this.m_FlashEngery = objTemp.FlashEnergy;
                this.m_FocalLength = objTemp.FocalLength;                
                this.m_FlashpixVersion = objTemp.FlashpixVersion;                
                this.m_LightSource = objTemp.LightSource;                
                this.m_MakerNote = objTemp.MakerNote;
                this.m_MaxApertureValue = objTemp.MaxApertureValue;
                this.m_MeteringMode = objTemp.MeteringMode;
                this.m_RelatedSoundFile = objTemp.RelatedSoundFile;                
                this.m_SceneType = objTemp.SceneType;
                this.m_SensingMethod = objTemp.SensingMethod;
                this.m_ShutterSpeedValue = objTemp.ShutterSpeedValue;
                this.m_SpectralSensitivity = objTemp.SpectralSensitivity;
                this.m_SubjectDistance = objTemp.SubjectDistance;
                this.m_SubjectLocation = objTemp.SubjectLocation;                
                this.m_UserComment = objTemp.UserComment;
                this.m_ExifVersion = objTemp.ExifVersion;
                this.m_ExtraSamples = objTemp.ExtraSamples;                
                this.m_FillOrder = objTemp.FillOrder;
                this.m_GPSAltitude = objTemp.GPSAltitude;                
                this.m_GPSAltitudeRef = objTemp.GPSAltitudeRef;                
                this.m_GPSDestBearing = objTemp.GPSDestBearing;
                this.m_GPSDestBearingRef = objTemp.GPSDestBearingRef;                
                this.m_GPSDestDistance = objTemp.GPSDestDistance;                
                this.m_GPSDestDistanceRef = objTemp.GPSDestDistanceRef;                
                this.m_GPSDestLatitude = objTemp.GPSDestLatitude;
                this.m_GPSDestLatitudeRef = objTemp.GPSDestLatitudeRef;
                this.m_GPSDestLongitude = objTemp.GPSDestLongitude;
                this.m_GPSDestLongitudeRef = objTemp.GPSDestLongitudeRef;
                this.m_GPSDOP = objTemp.GPSDOP;
                this.m_GPSMeasureMode = objTemp.GPSMeasureMode;
                this.m_GPSStatus = objTemp.GPSStatus;
                this.m_GPSTimeStamp = objTemp.GPSTimeStamp;                
                this.m_GPSImgDirection = objTemp.GPSImgDirection;                
                this.m_GPSImgDirectionRef = objTemp.GPSImgDirectionRef;
                this.m_GpsLatitude = objTemp.GpsLatitude;
                this.m_GPSLatitudeRef = objTemp.GPSLatitudeRef;
                this.m_GPSLongitude = objTemp.GPSLongitude;
                this.m_GpsLongitudeRef = objTemp.GpsLongitudeRef;
                this.m_GPSMapDatum = objTemp.GPSMapDatum;                
                this.m_GPSSpeed = objTemp.GPSSpeed;
                this.m_GPSSpeedRef = objTemp.GPSSpeedRef;                
                this.m_GPSTrack = objTemp.GPSTrack;                
                this.m_GPSTrackRef = objTemp.GPSTrackRef;                
                this.m_GPSVersion = objTemp.GPSVersion;                
                this.m_GrayResponseUnit = objTemp.GrayResponseUnit;                
                this.m_GPSDifferential = objTemp.GPSDifferential;                                
                this.m_GPSDateStamp = objTemp.GPSDateStamp;                
                this.m_HalftoneHints = objTemp.HalftoneHints;                
                this.m_HostComputer = objTemp.HostComputer;                
                this.m_ImageDescription = objTemp.ImageDescription;                                            
                this.m_InkNames = objTemp.InkNames;                
                this.m_InkSet = objTemp.Inkset;                
                this.m_JPEGProc = objTemp.JPEGProc;                
                this.m_JPEGRestartInterval = objTemp.JPEGRestartInterval;                
                this.m_NewSubfileType = objTemp.NewSubfileType;                
                this.m_NumberOfInks = objTemp.NumberOfInks;
                this.m_Orientation = objTemp.Orientation;
                this.m_PhotometricInterp = objTemp.PhotometricInterp;                
                this.m_PlanarConfig = objTemp.PlanarConfig;                
                this.m_Predictor = objTemp.Predictor;                
                this.m_ResolutionUnit = objTemp.ResolutionUnit;                                
                this.m_RowsPerStrip = objTemp.RowsPerStrip;                
                this.m_SampleFormat = objTemp.SampleFormat;
                this.m_SamplesPerPixel = objTemp.SamplesPerPixel;
                this.m_SMaxSampleValue = objTemp.SMaxSampleValue;
                this.m_SMinSampleValue = objTemp.SMinSampleValue;
                this.m_SoftwareUsed = objTemp.SoftwareUsed;
                this.m_StripBytesCount = objTemp.StripBytesCount;
                this.m_StripOffsets = objTemp.StripOffsets;
                this.m_SceneCaptureType = objTemp.SceneCaptureType;
                this.m_Sharpness = objTemp.Sharpness;
                this.m_T4Option = objTemp.T4Option;
                this.m_T6Option = objTemp.T6Option;                
                this.m_TargetPrinter = objTemp.TargetPrinter;                
                this.m_ThreshHolding = objTemp.ThreshHolding;                
                this.m_TileByteCounts = objTemp.TileByteCounts;                
                this.m_TileLength = objTemp.TileLength;
                this.m_TileOffset = objTemp.TileOffset;
                this.m_TileWidth = objTemp.TileWidth;                
                this.m_TransferRange = objTemp.TransferRange;                
                this.m_YCbCrPositioning = objTemp.YCbCrPositioning;                
                this.m_ComponentsConfiguration = objTemp.ComponentsConfiguration;                
                // The four int fields are copied even when they hold -1, so a source that never
                // saw those tags resets this item's values to -1.
                this.m_CellHeight = objTemp.CellHeight;               
                this.m_CellWidth =  objTemp.CellWidth;                
                this.m_ExposureIndex =  objTemp.ExposureIndex;                
                this.m_ImageHeight =  objTemp.ImageHeight;                
                this.m_ImageWidth =  objTemp.ImageWidth;                
                this.m_IFD =  objTemp.IFD;
                this.m_Interop =  objTemp.Interop;                
                this.m_PixelXDimension =  objTemp.PixelXDimension;               
                this.m_PixelYDimension =  objTemp.PixelYDimension;               
                this.m_GpsIFD =  objTemp.GpsIFD;               
                this.m_CustomRendered =  objTemp.CustomRendered;               
                this.m_WhiteBalance =  objTemp.WhiteBalance;                
                this.m_GainControl =  objTemp.GainControl;                
                this.m_Flash =  objTemp.m_Flash;
                this.m_Contrast =  objTemp.m_Contrast;
                this.m_Saturation =  objTemp.Saturation;
                this.m_FNumber =  objTemp.FNumber;
                             
                return true;
            }
            catch (System.Exception exp)
            {
                // Reached mainly on a failed cast. The method then returns false, and the fields
                // copied before the failure keep their new values.
                m_objLogFile.LogError(CLASS_NAME, "Clone", exp);
                return false;
            }
        }

        /// <summary>
        /// This function gets image item for given image file path
        /// </summary>
        /// <param name="ImageFilePath">File path of an image</param>
        /// <returns>Image item holding the meta data of the image, or null when it could not be processed</returns>        
        public ImageItem GetImageItem(string ImageFilePath)
        {
            // Stays null unless the bitmap opens. A missing, unreadable or non-image file
            // therefore returns null after the exception is logged.
            ImageItem objListItem = null;
            Image img = null;
            try
            {
                // A null or empty path skips all work and returns null without logging anything.
                if (!string.IsNullOrEmpty(ImageFilePath))
                {
                    // A Bitmap opened from a file keeps that file open until disposal. The finally
                    // block disposes it, so the file is released whether or not parsing succeeds.
                    img = new Bitmap(ImageFilePath);

                    //Set file properties for image
                    this.SetFileProperties(ImageFilePath);

                    //Get meta data for image
                    objListItem = this.GetImageMetaData(img);
                }
            }
            catch (System.Exception ex)
            {
                // Catches failures from opening the bitmap. SetFileProperties and GetImageMetaData
                // log and swallow their own errors.
                m_objLogFile.LogError(CLASS_NAME, "GetImageItem", ex);
            }
            finally
            {
                // Disposing here is fine because GetImageMetaData has already copied the needed
                // values into strings and ints on this instance.
                if (img != null)
                    img.Dispose();
                img = null;
                // Clearing the parameter affects only this method's copy of the reference. The
                // caller's string is untouched.
                ImageFilePath = null;
            }
            // Either null or this same instance, because GetImageMetaData returns this.
            return objListItem;
        }

        /// <summary>
        /// This function sets file properties of an image to the list item object
        /// </summary>
        /// <param name="ImageFilePath">File path of the image</param>        
        private void SetFileProperties(string ImageFilePath)
        {
            // Reads the file's timestamps and length and splits its path, writing them into
            // inherited properties. SetFileProperties runs before GetImageMetaData so that Size is
            // already set and the re-encoding in GetFileSize is skipped.
            FileInfo objFileInfo = null;
            try
            {
                if (!string.IsNullOrEmpty(ImageFilePath))
                {
                    // FileInfo reads attributes lazily, so a missing file fails at the first
                    // property access below, which is then caught and logged.
                    objFileInfo = new FileInfo(ImageFilePath);

                    // Both timestamps are local times formatted with the current culture's default
                    // DateTime pattern.
                    this.LastOpened = objFileInfo.LastAccessTime.ToString();
                    this.Modified = objFileInfo.LastWriteTime.ToString();
                    // Splits at the last backslash. For example, "photos\\a.jpg" gives Name
                    // "a.jpg", and the next line gives FolderPath "photos".
                    this.Name = ImageFilePath.Substring(ImageFilePath.LastIndexOf('\\') + 1);
                    // With no backslash, LastIndexOf returns -1, so this Substring throws. The
                    // exception is logged and Size stays unset, and GetImageMetaData then measures
                    // the size itself. A path that uses only '/' separators falls into this case.
                    this.FolderPath = ImageFilePath.Substring(0, ImageFilePath.LastIndexOf('\\'));
                    this.Size = objFileInfo.Length;
                    // SizeOnDisk simply mirrors the byte length and is not rounded to disk
                    // allocation units.
                    this.SizeOnDisk = this.Size;
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetFileProperties", exp);
            }
            finally
            {
                objFileInfo = null;
                ImageFilePath = null;                
            }
        }

        /// <summary>
        /// This function gets image item for given image content
        /// </summary>
        /// <param name="ImageContents">Image content</param>
        /// <returns>Image item holding the meta data of the image, or null when it could not be processed</returns>        
        public ImageItem GetImageItem(byte[] ImageContents)
        {
            // Stays null unless decoding and parsing succeed.
            ImageItem objListItem = null;
            Image img = null;
            try
            {
                // Null and zero-length arrays are rejected and logged before any decoding starts.
                if (ImageContents != null && ImageContents.Length > 0)
                {
                    // A decoding failure is already logged inside byteArrayToImage, which then
                    // returns null and leads to the second log entry below.
                    img = this.byteArrayToImage(ImageContents);

                    if (img != null)
                    {
                        //Get meta data for image
                        objListItem = this.GetImageMetaData(img);
                    }
                    else
                    {
                        // Reached when the bytes could not be decoded as an image.
                        m_objLogFile.LogError(CLASS_NAME, "GetImageItem", "Imgage object is null.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetImageItem", "Imgage content is null.");
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetImageItem", ex);
            }
            finally
            {
                ImageContents = null;
                // The decoded image is disposed once its values have been copied out.
                if (img != null)
                    img.Dispose();
                img = null;
            }
            // Either null or this instance. No file properties are set on this path, so Size comes
            // from GetFileSize.
            return objListItem;
        }

        /// <summary>
        /// This function gets image item for given image object
        /// </summary>
        /// <param name="Image">Image object</param>
        /// <returns>Image item holding the meta data of the image, or null when it could not be processed</returns>        
        public ImageItem GetImageItem(Image Image)
        {
            // Stays null when the image is null.
            ImageItem objListItem = null;
            try
            {
                // A null image is logged and gives null. Otherwise the caller's image is parsed as
                // it stands.
                if (Image != null)
                {
                    //Get meta data for image
                    objListItem = this.GetImageMetaData(Image);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetImageItem", "Imgage object is null.");
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetImageItem", ex);
            }
            finally
            {
                // Only the local reference is cleared. The caller keeps ownership of the Image,
                // which is not disposed here, unlike in the other two overloads.
                Image = null;
            }
            return objListItem;
        }
        #endregion
        
        #region Private Methods

        /// <summary>
        /// This function gets meta data of the given image
        /// </summary>
        /// <param name="img">Image</param>
        /// <returns>Image item holding the meta data</returns>
        private ImageItem GetImageMetaData(Image img)
        {
            // Every write goes to this instance. objImageItem is only an alias passed by ref to
            // the setter methods, and it is returned even when scanning fails part way.
            ImageItem objImageItem = this;

            try
            {
                //Set file size
                if (Size <= 0)
                {
                    // Runs for the byte-array and Image overloads, and for a path whose file
                    // properties failed, because only SetFileProperties sets Size beforehand.
                    // GetFileSize returns 0 on failure, so a later parse on the same instance
                    // measures again.
                    Size = GetFileSize(img);
                    // Mirrors Size, just as SetFileProperties does.
                    SizeOnDisk = Size;
                }

                //Set document type
                this.Type = DocumentType.Image;

                #region Image Property

                // Each PropertyItem carries its tag Id, a value Type code, its byte length Len and
                // the raw Value bytes. The order of the items decides which writer wins when two
                // tags fill the same property, as with ColorSpace and SubjectDistance.
                foreach (PropertyItem p in img.PropertyItems)
                {
                    #region Try
                    // A separate try for each tag lets one malformed entry be logged and skipped
                    // while the loop goes on to the next tag.
                    try
                    {
                        object objPropertyValue = new object();

                        // The raw Type code is cast to PropertyTagType. Codes with no case here
                        // fall to default and are ignored.
                        switch ((PropertyTagType)p.Type)
                        {
                            //ASCII-7bit property
                            case PropertyTagType.ASCII:
                                //set ascii property value
                                this.SetAsciiPropertyValue(p, ref objImageItem);
                                // ASCII tags are decoded as text after dropping their last byte,
                                // which is treated as the terminator.
                                break;

                            //16-bit unsigned int property
                            case PropertyTagType.Int16:
                                //set Int16 property value
                                this.SetInt16PropertyValue(p, ref objImageItem);
                                // SHORT-typed tags are read as an unsigned 16-bit number from the
                                // first two bytes.
                                break;

                            // Both 32-bit kinds share one reader, which decodes the first four
                            // bytes as a signed int.
                            case PropertyTagType.Int32:
                            case PropertyTagType.SLONG:
                                this.SetSlongInt32PropertyValue(objImageItem, p);
                                break;

                            // Both rational kinds share one reader. The individual Get helpers
                            // decide signedness, and of these only GetExposureBiasValue reads
                            // signed numbers.
                            case PropertyTagType.Rational:
                            case PropertyTagType.SRational:
                                //set Rational property value
                                this.SetSRationalPropertyValue(p, ref objImageItem);
                                break;

                            case PropertyTagType.Undefined:

                                // Opaque byte tags are interpreted per tag id, for example as
                                // text, a byte count, or single-byte codes.
                                SetUndefinedProperValue(p, ref objImageItem);
                                break;

                            case PropertyTagType.Byte:

                                // Of the BYTE-typed tags, only id 5 is handled. It gives the
                                // altitude reference label.
                                if (p.Id == 5)
                                {
                                    objImageItem.GPSAltitudeRef = GetGPSAltitudeRef(p.Value);
                                }
                                break;

                            default:
                                break;
                        }
                       
                    }
                    catch (System.Exception)
                    {                      
                        // The exception object itself is dropped and only a location string is
                        // logged before the loop continues.
                        m_objLogFile.LogError(CLASS_NAME, "GetImageMetaData", "foreach->propertyItem");
                    }

                    #endregion
                                      
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                // Reached when something outside the per-tag try fails, such as reading
                // PropertyItems. The partly filled instance is still returned.
                m_objLogFile.LogError(CLASS_NAME, "GetImageMetaData", ex);
            }
            finally
            {
                img = null;
            }
            // Returns this instance, whatever was or was not filled.
            return objImageItem;
        }

        /// <summary>
        /// This function gets file size of the image
        /// </summary>
        /// <param name="img">Image</param>
        /// <returns>File size of the image</returns>
        private long GetFileSize(Image img)
        {
            // Works out a byte size for images that have no file behind them.
            MemoryStream memStream = null;
            long lngTemp = 0;

            try
            {
                memStream = new MemoryStream();
                // Re-encodes the image in its own RawFormat into memory. The result is the length
                // of that new encoding, which need not equal the number of bytes originally read.
                img.Save(memStream, img.RawFormat);

                //Get lenght
                lngTemp = memStream.Length;
            }
            catch (System.Exception ex)
            {
                // A save failure, for example an encoder that cannot write the raw format, is
                // logged and 0 is returned.
                m_objLogFile.LogError(CLASS_NAME, "GetFileSize", ex);
            }
            finally
            {
                if (memStream != null)
                {
                    // Closing the MemoryStream releases its buffer reference once the length has
                    // been taken.
                    memStream.Close();
                    memStream = null;
                }
                 img = null;
            }
            return lngTemp;

        }

        /// <summary>
        /// This function sets properties for SLONG Int32 property
        /// </summary>
        /// <param name="objImageItem">Object of ImageItem class in which property value will be set</param>
        /// <param name="property">Proerty value</param>
        private void SetSlongInt32PropertyValue(ImageItem objImageItem, PropertyItem property)
        {
            try
            {
                // Decodes only the first four bytes in BitConverter's machine byte order. A
                // multi-value tag keeps its first value, and fewer than four bytes throws, which
                // is logged and leaves the property unset.
                object varPropValue = System.BitConverter.ToInt32(property.Value, 0);

                // Ids are tested in a fixed if-chain. A 32-bit tag whose id is not listed is
                // decoded but ignored.
                if (property.Id == 50970)
                {
                    //ColorSpace
                    objImageItem.ColorSpace = this.GetColorSpace(System.Convert.ToString(varPropValue));
                }
                else if (property.Id == 512)
                {
                    // For example, value 1 gives "Baseline" and 14 gives "Lossless"; any other
                    // value keeps its digits.
                    objImageItem.JPEGProc = this.GetJPEGProc(System.Convert.ToString(varPropValue));
                }
                else if (property.Id == 254)
                {
                    // Passes the int itself, decoded again, so that GetNewSubFileType can render
                    // it in hex.
                    objImageItem.NewSubfileType = this.GetNewSubFileType(System.BitConverter.ToInt32(property.Value, 0));
                }
                else if (property.Id == 273)
                {
                    // Only the first strip offset is kept, as decimal text.
                    objImageItem.StripOffsets = System.Convert.ToString(varPropValue);
                }
                else if (property.Id == 279)
                {
                    objImageItem.StripBytesCount = System.Convert.ToString(varPropValue);
                }
                else if (property.Id == 292)
                {
                    // The whole number goes to GetT4Option as text, so a combination of bits
                    // matches no label and stays numeric.
                    objImageItem.T4Option = this.GetT4Option(System.Convert.ToString(varPropValue));
                }
                else if (property.Id == 293)
                {
                    objImageItem.T6Option = this.GetT6Option(System.Convert.ToString(varPropValue));
                }
                else if (property.Id == 257)
                {
                    // Convert.ToInt16 rejects values above 32767 with an OverflowException, which
                    // the catch logs. A height of 40000, for example, leaves ImageHeight at -1.
                    objImageItem.ImageHeight = (System.Convert.ToInt16(varPropValue));
                }
                else if (property.Id == 256)
                {
                    // Width follows the same 16-bit path, so widths above 32767 leave ImageWidth
                    // at -1.
                    objImageItem.ImageWidth = (System.Convert.ToInt16(varPropValue));
                }
                else if (property.Id == 34665) //for IFD Pointer
                {
                    // Pointer values are stored as decimal text and are not used to read further
                    // data.
                    objImageItem.IFD = System.Convert.ToString(varPropValue);
                }
                else if (property.Id == 40965) //for Interoperability IFD Pointer
                {
                    objImageItem.Interop = System.Convert.ToString(varPropValue);
                }
                else if (property.Id == 40962) //for PixelXDimension
                {
                    // Kept as text, so unlike ImageWidth it has no 16-bit limit.
                    objImageItem.PixelXDimension = System.Convert.ToString(varPropValue);
                }
                else if (property.Id == 40963) //for PixelYDimension
                {
                    objImageItem.PixelYDimension = System.Convert.ToString(varPropValue);
                }
                else if (property.Id == 34853) //for GPS IFD
                {
                    objImageItem.GpsIFD = System.Convert.ToString(varPropValue);
                }
            }
            catch (System.Exception ex)
            {
                // Catches short Value arrays and dimension overflow.
                m_objLogFile.LogError(CLASS_NAME, "SetSlongInt32PropertyValue", ex);
            }
        }

        /// <summary>
        /// This function gets T6 option
        /// </summary>
        /// <param name="opt">T6 option</param>
        /// <returns></returns>
        private string GetT6Option(string opt)
        {
            // Starts from the input so that a code without a case is returned unchanged. Only "1"
            // is translated.
            string propVal = opt;

            switch (opt)
            {
                case "1":
                    propVal = T6OPTION_UNCOMPRESSED;
                    break;
            }

            return propVal;
        }

        /// <summary>
        /// This function gets T4 option
        /// </summary>
        /// <param name="opt">T4 option</param>
        /// <returns></returns>
        private string GetT4Option(string opt)
        {
            // Matches the whole decimal string, so a value with several bits set, such as "3",
            // matches no case and is returned as "3".
            string propVal = opt;

            switch (opt)
            {
                case "0":
                    propVal = T4OPTION_2DIMENSIONAL;
                    break;
                case "1":
                    propVal = T4OPTION_UNCOMPRESSED;
                    break;
                case "2":
                    propVal = T4OPTION_FILL_BITS_ADDED;
                    break;
            }

            return propVal;
        }

        /// <summary>
        /// This function gets new sub file type
        /// </summary>
        /// <param name="subFileType">sub file type</param>
        /// <returns></returns>
        private string GetNewSubFileType(int subFileType)
        {
            // The fallback is the signed decimal text, returned when no hex case matches.
            string propVal = subFileType.ToString();
            // Reinterpreting the value as uint makes -1 print as ffffffff instead of a signed
            // form. The "x" format gives lower-case digits with no padding; for example, 65537
            // gives "10001".
            string strTemp = unchecked((uint)subFileType).ToString("x");

            //Append 0x
            strTemp = "0x" + strTemp;

            // Cases are compared as exact strings, so they must stay lower-case, unpadded and
            // prefixed with "0x" to match.
            switch (strTemp)
            {
                case "0x0":
                    propVal = NEW_SUBFILE_TYPE_FULL_RES;
                    break;
                case "0x1":
                    propVal = NEW_SUBFILE_TYPE_REDUCED_RES;
                    break;
                case "0x2":
                    propVal = NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTIPAGE;
                    break;
                case "0x3":
                    propVal = NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTI_PAGE_REDUCED_RES;
                    break;
                case "0x4":
                    propVal = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK;
                    break;
                case "0x5":
                    propVal = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES;
                    break;
                case "0x6":
                    propVal = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_MULTI_PAGE;
                    break;
                case "0x7":
                    propVal = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES_MULTI_PAGE;
                    break;
                case "0x10001":
                    propVal = NEW_SUBFILE_TYPE_ALTERNATE_REDUCED_RES;
                    break;
                // -1, read from all-ones bytes, maps to this label.
                case "0xffffffff":
                    propVal = NEW_SUBFILE_TYPE_INVALID;
                    break;
            }

            return propVal;
        }
        
        /// <summary>
        /// This function gets JPEG proc value
        /// </summary>
        /// <param name="proc">JPEG proc value</param>
        /// <returns></returns>
        private string GetJPEGProc(string proc)
        {
            // Only "1" and "14" are translated. Other values are returned as given.
            string propVal = proc;

            switch (proc)
            {
                case "1":
                    propVal = JPEG_PROC_BASELINE;
                    break;
                case "14":
                    propVal = JPEG_PROC_LOSSLESS;
                    break;
            }
            
            return propVal;
        }

        /// <summary>
        /// This function gets color space as string
        /// </summary>
        /// <param name="ColorSpace">Color space code as string</param>
        /// <returns>Color space as string</returns>
        private string GetColorSpace(string ColorSpace)
        {
            // Starts from the input, so a code outside 0 to 4 is returned as its digits. For
            // example, "2" gives sRGB, while "7" stays "7".
            string strColorSpace = ColorSpace;
            try
            {
                switch (ColorSpace)
                {
                    case "0":
                        strColorSpace = COLOR_SPACE_UNKNOWN;
                        break;
                    case "1":
                        strColorSpace = COLOR_SPACE_GRAY_GAMMA;
                        break;
                    case "2":
                        strColorSpace = COLOR_SPACE_SRGB;
                        break;
                    case "3":
                        strColorSpace = COLOR_SPACE_ADOBE_RGB;
                        break;
                    case "4":
                        strColorSpace = COLOR_SPACE_PRO_PHOTO_RGB;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetColorSpace", ex);
            }
            return strColorSpace;
        }

        /// <summary>
        /// This function converts byte array in image object
        /// </summary>
        /// <param name="byteArrayIn">Byte array</param>
        /// <returns>Image object</returns>
        private Image byteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = null;
            Image objImage = null;
            try
            {
                // The stream wraps the caller's array directly, without copying it.
                ms = new MemoryStream(byteArrayIn);
                // Image.FromStream throws ArgumentException for bytes that do not form a supported
                // image. The catch logs it and null is returned.
                objImage = Image.FromStream(ms);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "byteArrayToImage", ex);;
            }
            finally
            {
                // The stream is closed only when decoding failed. GDI+ needs the stream an Image
                // was decoded from to stay open for that Image's lifetime, so it is left open on
                // success.
                if (ms != null && objImage == null)
                {
                    ms.Close();
                    ms = null;
                }
                byteArrayIn = null;
            }
            return objImage;
        }

        /// <summary>
        /// This function gets GPS altitude reference value
        /// </summary>
        /// <param name="bytes">Byte array containing reference</param>
        /// <returns>Altitude reference</returns>
        private string GetGPSAltitudeRef(byte[] bytes)
        {
            // Starts as null, so a first byte other than 0 or 1 yields null. An empty array throws
            // IndexOutOfRangeException, which is logged and also yields null.
            string propVal = null;

            try
            {
                // Only the first byte is examined, compared through its decimal text.
                switch (bytes[0].ToString())
                {
                    case "0":
                        propVal = ABOVE_SEA_LEVEL;
                        break;
                    case "1":
                        propVal = BELOW_SEA_LEVEL;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSAltitudeRef", ex);
            }
            return propVal;
        }

        /// <summary>
        /// This function sets properties for SRational property
        /// </summary>
        /// <param name="objImageItem">Object of ImageItem class in which property value will be set</param>
        /// <param name="property">Proerty value</param>
        private void SetSRationalPropertyValue(PropertyItem property, ref ImageItem objImageItem)
        {
            // Routes each rational tag id to a formatter. Every helper reads the numerator at
            // offset 0 and the denominator at offset 4, and the GPS coordinate helpers read three
            // such pairs.
            try
            {
                //Let set properties
                if (property.Id == 33434) //ExposureTime
                {
                    // Kept as an unreduced fraction, for example "1 / 125".
                    objImageItem.ExposureTime = this.GetExposureTime(property.Value);
                }
                else if (property.Id == 33437) //F-Number
                {
                    // The result shows both the quotient and the original fraction.
                    objImageItem.FNumber = this.GetFNumber(property.Value);
                }
                else if (property.Id == 37122) //CompressedBitsPerPixel
                {
                    objImageItem.CompressedBitsPerPixel = this.GetCompressedBitsPerPixel(property.Value);
                }
                else if (property.Id == 37378) //Aperture
                {
                    objImageItem.Aperture = this.GetApertureValue(property.Value);
                }
                else if (property.Id == 37379) //Brightness
                {
                    objImageItem.Brightness = this.GetBrightnessValue(property.Value);
                }
                else if (property.Id == 37380) //ExposureBiasValue
                {
                    objImageItem.ExposureBiasValue = this.GetExposureBiasValue(property.Value);
                }
                else if (property.Id == 37381) //MaxApertureValue
                {
                    objImageItem.MaxApertureValue = this.GetMaxApertureVal(property.Value);
                }
                else if (property.Id == 37386) //FocalLength
                {
                    objImageItem.FocalLength = this.GetFocalLength(property.Value);
                }
                else if (property.Id == 2) //GPSLatitude
                {
                    // Needs three rationals, or 24 bytes, for degrees, minutes and seconds.
                    objImageItem.GpsLatitude = this.GetGPSLatitude(property.Value);
                }
                else if (property.Id == 4) //GPSLongitude
                {
                    objImageItem.GPSLongitude = this.GetGPSLongitude(property.Value);
                }
                else if (property.Id == 6) //GPSAltitude
                {
                    // The value is unsigned. Whether it lies above or below sea level comes from
                    // BYTE tag 5.
                    objImageItem.GPSAltitude = this.GetGPSAltitude(property.Value);
                }
                else if (property.Id == 7) //GPSTimeStamp
                {
                    objImageItem.GPSTimeStamp = this.GetGPSTimeStamp(property.Value);
                }
                else if (property.Id == 11) //GPSDOP
                {
                    objImageItem.GPSDOP = this.GetGPSDOP(property.Value);
                }
                else if (property.Id == 13) //GPSSpeed
                {
                    objImageItem.GPSSpeed = this.GetGPSSpeed(property.Value);
                }
                else if (property.Id == 15) //GPSTrack
                {
                    objImageItem.GPSTrack = this.GetGPSTrack(property.Value);
                }
                else if (property.Id == 17) //GPSImgDirection
                {
                    objImageItem.GPSImgDirection = this.GetGPSImgDirection(property.Value);
                }
                else if (property.Id == 24) //GPSDestBearing
                {
                    objImageItem.GPSDestBearing = this.GetGPSDestBearing(property.Value);
                }
                else if (property.Id == 26) //GPSDestDistance
                {
                    objImageItem.GPSDestDistance = this.GetGPSDestinationDistance(property.Value);
                }
                else if (property.Id == 41486) //FocalPlaneXResolution
                {
                    objImageItem.FocalPlaneXResolution = this.GetFocalPlaneXResolution(property.Value);
                }
                else if (property.Id == 41487) //FocalPlaneYResolution
                {
                    objImageItem.FocalPlaneYResolution = this.GetFocalPlaneYResolution(property.Value);
                }
                else if (property.Id == 41483) //FlashEnergy
                {
                    // FlashEnergy is returned as a plain decimal quotient.
                    objImageItem.FlashEnergy = this.GetBeamCandlePowerSeconds(property.Value);
                }
                else if (property.Id == 37377) //ShutterSpeedValue
                {
                    objImageItem.ShutterSpeedValue = this.GetShutterSpeed(property.Value);
                }
                else if (property.Id == 37382) //SubjectDistance
                {
                    // Tag 41996 writes a range label to SubjectDistance only while this property
                    // is null, so this value wins whenever tag 37382 is present.
                    objImageItem.SubjectDistance = this.GetSubjectDistance(property.Value);
                }
                else if (property.Id == 20) //GPSDestLatitude
                {
                    // Destination coordinates reuse the position readers, so they share the
                    // degrees-minutes-seconds format and the NaN handling.
                    objImageItem.GPSDestLatitude = this.GetGPSLatitude(property.Value);
                }
                else if (property.Id == 22) //GPSDestLongitude
                {
                    objImageItem.GPSDestLongitude = this.GetGPSLongitude(property.Value);
                }
                else if (property.Id == 37397) //ExposureIndex
                {
                    // Returned as a decimal quotient. For example, 200/1 gives "200".
                    objImageItem.ExposureIndex = this.GetExposureIndex(property.Value);
                }              
            }
            catch (System.Exception ex)
            {
                // Logged under the name GetSRationalPropertyValue.
                m_objLogFile.LogError(CLASS_NAME, "GetSRationalPropertyValue", ex);
            }
            finally
            {
                property = null;
            }
        }

        /// <summary>
        /// This function gives exposure index value
        /// </summary>
        /// <param name="bytes">Byte array</param>
        /// <returns>Exposure index value</returns>
        private string GetExposureIndex(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                // A null or empty array leaves the result null. A non-empty array shorter than 8
                // bytes still throws inside ToUInt32, and that exception is logged.
                if (bytes != null && bytes.Length > 0)
                {
                    UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                    UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                    // Division is done in double, so a zero denominator gives an infinity or NaN
                    // string instead of an exception.
                    strTemp = ((double)numerator1 / (double)denominator1).ToString();
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetExposureIndex", ex);
            }

            return strTemp;
        }

        /// <summary>
        /// This function gives Gps destination latitude
        /// </summary>
        /// <param name="bytes">Byte array</param>
        /// <returns>Gps destination latitude</returns>
        private string GetGPSDestinationLatitude(byte[] bytes)
        {
            string strTemp = null;

            string strMinutes;
            string strSeconds;

            try
            {
                // Three consecutive 8-byte rationals hold degrees, minutes and seconds. Fewer than
                // 24 bytes throws, and the result stays null.
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);

                UInt32 numerator2 = BitConverter.ToUInt32(bytes, 8);
                UInt32 denominator2 = BitConverter.ToUInt32(bytes, 12);

                UInt32 numerator3 = BitConverter.ToUInt32(bytes, 16);
                UInt32 denominator3 = BitConverter.ToUInt32(bytes, 20);

                double dblTemp = (double)numerator1 / (double)denominator1;

                strTemp = dblTemp.ToString();
                strTemp = string.Format("{0}°", strTemp);

                dblTemp = (double)numerator2 / (double)denominator2;
                strMinutes = dblTemp.ToString();

                dblTemp = (double)numerator3 / (double)denominator3;
                strSeconds = dblTemp.ToString();

                // For example, 40/1, 26/1 and 4632/100 give "40° 26' 46.32".
                strTemp += " " + strMinutes + "' " + strSeconds;
                
                // Only 0/0 produces NaN. A nonzero value divided by 0 gives an infinity string,
                // which is kept.
                if(strTemp.Contains(NAN))
                {
                    strTemp = "0";
                }
                
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSDestinationLatitude", ex);
            }

            return strTemp;
        }
        /// <summary>
        /// Reads the first rational as a decimal quotient. For example, 1500/1000 gives "1.5".
        /// </summary>
        private string GetSubjectDistance(byte[] subjectDistBytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(subjectDistBytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(subjectDistBytes, 4);
                // A zero denominator gives an infinity or NaN string, not an exception.
                sTemp = ((double)numerator1 / (double)denominator1).ToString();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSubjectDistance", ex);
            }
            finally
            {
                subjectDistBytes = null;
            }
            return sTemp;
        }
        /// <summary>
        /// Builds "AV = &lt;quotient&gt; APEX" from the first rational. For example, 6/1 gives "AV
        /// = 6 APEX".
        /// </summary>
        private string GetShutterSpeed(byte[] ShutterBytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(ShutterBytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(ShutterBytes, 4);
                sTemp = ((double)numerator1 / (double)denominator1).ToString();
                // Writes the "AV = " prefix as a literal and then appends the APEX suffix.
                sTemp = "AV = " + sTemp + " " + APEX;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetShutterSpeed", ex);
            }
            finally
            {
                ShutterBytes = null;
            }
            return sTemp;
        }
        /// <summary>
        /// Returns the first rational as a decimal quotient, with no unit text.
        /// </summary>
        private string GetBeamCandlePowerSeconds(byte[] bytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                sTemp = ((double)numerator1 / (double)denominator1).ToString();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBeamCandlePowerSeconds", ex);
            }
            return sTemp;
        }
        /// <summary>
        /// Decimal quotient of the first rational. Null or empty input returns null without
        /// logging.
        /// </summary>
        private string GetFocalPlaneXResolution(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                    UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                    // The result uses the current culture's decimal separator.
                    strTemp = ((double)numerator1 / (double)denominator1).ToString();
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFocalPlaneXResolution", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Same reading as the X resolution, applied to tag 41487.
        /// </summary>
        private string GetFocalPlaneYResolution(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                    UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                    strTemp = ((double)numerator1 / (double)denominator1).ToString();
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFocalPlaneYResolution", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Keeps the raw unreduced fraction. For example, 1250/100 stays "1250 / 100", and the unit
        /// lives in GPSDestDistanceRef.
        /// </summary>
        private string GetGPSDestinationDistance(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                strTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSDestinationDistance", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Returns the first rational as "numerator / denominator". Its reference, true or
        /// magnetic, comes from ASCII tag 23.
        /// </summary>
        private string GetGPSDestBearing(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                strTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                // Logged under the name GetGPSTrack.
                m_objLogFile.LogError(CLASS_NAME, "GetGPSTrack", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Returns the raw fraction of tag 17. Its reference comes from ASCII tag 16.
        /// </summary>
        private string GetGPSImgDirection(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                strTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                // Also logged under the name GetGPSTrack.
                m_objLogFile.LogError(CLASS_NAME, "GetGPSTrack", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Returns the raw fraction of tag 15. Its reference comes from ASCII tag 14.
        /// </summary>
        private string GetGPSTrack(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                strTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSTrack", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Returns the raw fraction of tag 13 without dividing it.
        /// </summary>
        private string GetGPSSpeed(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                strTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSSpeed", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Returns the raw fraction of tag 11 without dividing it.
        /// </summary>
        private string GetGPSDOP(byte[] bytes)
        {
            string strTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                strTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSDOP", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        private string GetGPSTimeStamp(byte[] bytes)
        {
            string strTemp = null;

            return strTemp;
        }
        /// <summary>
        /// Returns the raw unsigned fraction of tag 6.
        /// </summary>
        private string GetGPSAltitude(byte[] bytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                sTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSAltitude", ex);
            }
            finally
            {
                bytes = null;
            }
            return sTemp;
        }
        /// <summary>
        /// Same degrees-minutes-seconds layout as latitude. A short array throws and the result
        /// stays null.
        /// </summary>
        private string GetGPSLongitude(byte[] bytes)
        {
            string strTemp = null;

            string strMinutes;
            string strSeconds;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);

                UInt32 numerator2 = BitConverter.ToUInt32(bytes, 8);
                UInt32 denominator2  = BitConverter.ToUInt32(bytes, 12);

                UInt32 numerator3 = BitConverter.ToUInt32(bytes, 16);
                UInt32 denominator3 = BitConverter.ToUInt32(bytes, 20);

                // Degrees are divided in double, so a fractional degree such as 15150/100 prints
                // as "151.5".
                double dblTemp = (double)numerator1 / (double)denominator1;

                strTemp = dblTemp.ToString();
                // The degree sign is added with string.Format before minutes and seconds are
                // appended.
                strTemp = string.Format("{0}°", strTemp);

                dblTemp = (double)numerator2 / (double)denominator2;
                strMinutes = dblTemp.ToString();

                dblTemp = (double)numerator3 / (double)denominator3;
                strSeconds = dblTemp.ToString();

                // For example, 151/1, 12/1 and 305/10 give "151° 12' 30.5". East or west is kept
                // separately in GpsLongitudeRef.
                strTemp += " " + strMinutes + "' " + strSeconds;
                               
                // The whole text becomes "0" if any one of the three components was 0/0.
                if(strTemp.Contains(NAN))
                {
                    strTemp = "0";
                }
                
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSLongitude", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Serves both GPS latitude (tag 2) and destination latitude (tag 20).
        /// </summary>
        private string GetGPSLatitude(byte[] bytes)
        {
            string strTemp = null;

            string strMinutes;
            string strSeconds;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);

                UInt32 numerator2 = BitConverter.ToUInt32(bytes, 8);
                UInt32 denominator2 = BitConverter.ToUInt32(bytes, 12);

                UInt32 numerator3 = BitConverter.ToUInt32(bytes, 16);
                UInt32 denominator3 = BitConverter.ToUInt32(bytes, 20);


                // Each component is divided separately, so minutes and seconds keep whatever
                // fractions the file stored.
                double dblTemp = (double)numerator1 / (double)denominator1;

                strTemp = dblTemp.ToString();
                strTemp = string.Format("{0}°", strTemp);

                dblTemp = (double)numerator2 / (double)denominator2;
                strMinutes = dblTemp.ToString();

                dblTemp = (double)numerator3 / (double)denominator3;
                strSeconds = dblTemp.ToString();

                // North or south is not part of this text; it comes from GPSLatitudeRef.
                strTemp += " " + strMinutes + "' " + strSeconds;
               
                // The same NaN rule as for longitude applies: any 0/0 component turns the whole
                // value into "0".
                if(strTemp.Contains(NAN))
                {
                    strTemp = "0";
                }
                
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSLatitude", ex);
            }
            finally
            {
                bytes = null;
            }
            return strTemp;
        }
        /// <summary>
        /// Shows the quotient in millimetres plus the raw fraction.
        /// </summary>
        private string GetFocalLength(byte[] bytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                double dTemp = (double)numerator1 / (double)denominator1;
                sTemp = dTemp.ToString();
                // For example, 50/1 gives "50 mm (50 / 1)".
                sTemp = sTemp + " " + MM + " (" + numerator1 + " / " + denominator1 + ")";
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFocalLength", ex);
            }
            finally
            {
                bytes = null;
            }
            return sTemp;
        }
        /// <summary>
        /// Same "AV = ... APEX" form as the aperture value, applied to tag 37381.
        /// </summary>
        private string GetMaxApertureVal(byte[] bytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(bytes, 4);
                sTemp = ((double)numerator1 / (double)denominator1).ToString();
                sTemp = "AV = " + sTemp + " " + APEX;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMaxApertureVal", ex);
            }
            finally
            {
                bytes = null;
            }
            return sTemp;
        }
        /// <summary>
        /// The only rational reader that decodes signed Int32 numbers, so negative biases keep
        /// their sign.
        /// </summary>
        private string GetExposureBiasValue(byte[] exposureBias)
        {
            string bTemp = null;
            try
            {
                Int32 numerator1 = BitConverter.ToInt32(exposureBias, 0);
                Int32 denominator1 = BitConverter.ToInt32(exposureBias, 4);
                // For example, a numerator of -1 and a denominator of 3 give "-1 / 3".
                bTemp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                // Logged under the name GetApertureValue.
                m_objLogFile.LogError(CLASS_NAME, "GetApertureValue", ex);
            }
            return bTemp;
        }
        /// <summary>
        /// Reads unsigned numbers and keeps the raw fraction.
        /// </summary>
        private string GetBrightnessValue(byte[] brightnessBytes)
        {
            string temp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(brightnessBytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(brightnessBytes, 4);
                temp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                // Also logged under the name GetApertureValue.
                m_objLogFile.LogError(CLASS_NAME, "GetApertureValue", ex);
            }
            finally
            {
                brightnessBytes = null;
            }
            return temp;
        }
        /// <summary>
        /// For example, 30/10 gives "AV = 3 APEX".
        /// </summary>
        private string GetApertureValue(byte[] apertureBytes)
        {
            string sTemp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(apertureBytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(apertureBytes, 4);
                sTemp = ((double)numerator1 / (double)denominator1).ToString();
                sTemp = "AV = " + sTemp + " " + APEX;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetApertureValue", ex);
            }
            finally
            {
                apertureBytes = null;
            }
            return sTemp;
        }
        /// <summary>
        /// Keeps the raw fraction. For example, 4/1 gives "4 / 1".
        /// </summary>
        private string GetCompressedBitsPerPixel(byte[] compressedBits)
        {
            string temp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(compressedBits, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(compressedBits, 4);
                temp = numerator1 + " / " + denominator1;

            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCompressedBitsPerPixel", ex);
            }
            finally
            {
                compressedBits = null;
            }
            return temp;
        }
        /// <summary>
        /// Called for tag 33437. The parameter name does not change what it reads.
        /// </summary>
        private string GetFNumber(byte[] exposureBytes)
        {
            string temp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(exposureBytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(exposureBytes, 4);
                double dTemp = (double)numerator1 / (double)denominator1;
                temp = dTemp.ToString();
                // For example, 28/10 gives "f / 2.8 (28 / 10)".
                temp = "f / " + temp + " (" + numerator1 + " / " + denominator1 + ")";
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFNumber", ex);
            }
            finally
            {
                exposureBytes = null;
            }
            return temp;
        }
        /// <summary>
        /// The fraction is not reduced or divided, so 10/1250 stays "10 / 1250".
        /// </summary>
        private string GetExposureTime(byte[] exposureBytes)
        {
            string temp = null;

            try
            {
                UInt32 numerator1 = BitConverter.ToUInt32(exposureBytes, 0);
                UInt32 denominator1 = BitConverter.ToUInt32(exposureBytes, 4);

                temp = numerator1 + " / " + denominator1;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetExposureTime", ex);
            }
            finally
            {
                exposureBytes = null;
            }
            return temp;
        }
        /// <summary>
        /// Maps "0" and "1" and passes any other code through.
        /// </summary>
        private string GetCustomRenderedString(string RenderedString)
        {
            string strTemp = RenderedString;
            try
            {
                switch (RenderedString)
                {
                    case "0":
                        strTemp = NORMAL_PROCESS;
                        break;
                    case "1":
                        strTemp = CUSTOM_PROCESS;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCustomRenderedString", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Codes 5 to 8 and 16 have no case and are returned as digits.
        /// </summary>
        private string GetExifLightSource(string LightSource)
        {
            string strTemp = LightSource;

            try
            {
                switch (LightSource)
                {
                    case "0":
                        strTemp = UNKNOWN;
                        break;
                    case "1":
                        strTemp = DAYLIGHT;
                        break;
                    case "2":
                        strTemp = FLUORESCENT;
                        break;
                    case "3":
                        strTemp = TUNGSTEN;
                        break;
                    case "4":
                        strTemp = FLASH;
                        break;
                    case "9":
                        strTemp = FINE_WEATHER;
                        break;
                    case "10":
                        strTemp = CLOUDY_WEATHER;
                        break;
                    case "11":
                        strTemp = SHADE;
                        break;
                    case "12":
                        strTemp = DAYLIGHT_FLORESCENT_D5700_7100K;
                        break;
                    case "13":
                        strTemp = DAY_WHITE_FLUORESCENT_N4600_5400K;
                        break;
                    case "14":
                        strTemp = COOL_WHITE_FLUORESCENT_W3900_4500K;
                        break;
                    case "15":
                        strTemp = WHITE_FLUORESCENT_WW3200_3700K;
                        break;
                    case "17":
                        strTemp = STANDARD_LIGHT_A;
                        break;
                    case "18":
                        strTemp = STANDARD_LIGHT_B;
                        break;
                    case "19":
                        strTemp = STANDARD_LIGHT_C;
                        break;
                    case "20":
                        strTemp = D55;
                        break;
                    case "21":
                        strTemp = D65;
                        break;
                    case "22":
                        strTemp = D75;
                        break;
                    case "23":
                        strTemp = D50;
                        break;
                    case "24":
                        strTemp = ISO_STUDIO_TUNGSTEN;
                        break;
                    case "255":
                        strTemp = OTHER_LIGHT_SOURCE;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetExifLightSource", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Case-sensitive, so "n" passes through unchanged.
        /// </summary>
        private string GetGPSLatitudeRef(string LatitudeRef)
        {
            string strTemp = LatitudeRef;

            try
            {
                switch (LatitudeRef)
                {
                    case "N":
                        strTemp = NORTH_LATITUDE;
                        break;
                    case "S":
                        strTemp = SOUTH_LATITUDE;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSLatitudeRef", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Serves both longitude (tag 3) and destination longitude (tag 21).
        /// </summary>
        private string GetGPSLongitudeRef(string LongitudeRef)
        {
            string strTemp = LongitudeRef;

            try
            {
                switch (LongitudeRef)
                {
                    case "E":
                        strTemp = EAST_LONGITUDE;
                        break;
                    case "W":
                        strTemp = WEST_LONGITUDE;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSLongitudeRef", ex);
            }
            return strTemp;
        }

        /// <summary>
        /// This function sets properties for ASCII property
        /// </summary>
        /// <param name="objImageItem">Object of ImageItem class in which property value will be set</param>
        /// <param name="property">Proerty value</param>
        private void SetAsciiPropertyValue(PropertyItem property, ref ImageItem objImageItem)
        {
            object temp = null;
            System.Text.ASCIIEncoding objAscii = null;

            try
            {
                // Reads ASCII tags as text and routes them by tag id.
                objAscii = new System.Text.ASCIIEncoding();
                // Drops the last byte, which is treated as the terminator. For example, Len 4 with
                // bytes "ABC\0" gives "ABC". A Len of 0 makes the count -1, which throws and is
                // logged.
                temp = objAscii.GetString(property.Value, 0, property.Len - 1);

                // Ids are matched as decimal strings. An id without a case is decoded and then
                // ignored.
                switch (property.Id.ToString())
                {
                    //GPS Measure Mode---10
                    case "10":
                        if (temp != null)
                        objImageItem.GPSMeasureMode = this.GetGPSMeasureMode(System.Convert.ToString(temp));
                        break;

                    //GPS Status---9
                    case "9":
                        if (temp != null)
                        objImageItem.GPSStatus = this.GetGPSStatus(System.Convert.ToString(temp));
                        break;

                    //GPSSpeedRef---12
                    case "12":
                        // K and M become full "per hour" text, and N becomes Knots.
                        objImageItem.GPSSpeedRef = this.GetGPSSpeedRef(System.Convert.ToString(temp));
                        break;

                    //GPS Track Ref---14
                    case "14":
                        objImageItem.GPSTrackRef = this.GetGPSTrackRef(System.Convert.ToString(temp));
                        break;

                    //GPS Image direction  Ref---16
                    case "16":
                        objImageItem.GPSImgDirectionRef = this.GetGPSImageDirectionRef(System.Convert.ToString(temp));
                        break;

                    //GPS Dest Bearing  Ref---23
                    case "23":
                        objImageItem.GPSDestBearingRef = this.GetGPSDestBearingRef(System.Convert.ToString(temp));
                        break;

                    //GPS Dest Distance  Ref---25
                    case "25":
                        objImageItem.GPSDestDistanceRef = this.GetGPSDestDistanceRef(System.Convert.ToString(temp));
                        break;

                    //GPS Latitude Reference---1
                    case "1":
                        // N and S become readable labels. Other text is kept as read.
                        objImageItem.GPSLatitudeRef = this.GetGPSLatitudeRef(System.Convert.ToString(temp));
                        break;

                    //GPS Longitude Reference---3
                    case "3":
                        objImageItem.GpsLongitudeRef = this.GetGPSLongitudeRef(System.Convert.ToString(temp));
                        break;

                    //File Change Date and Time---306     306        0x0132
                    case  "306":
                        // The date text is stored exactly as read, without parsing.
                        objImageItem.DateTime = System.Convert.ToString(temp);
                        try
                        {
                            // Copies the same text into the inherited Created property. It sits in
                            // its own try so that a failure there is logged under this method's
                            // name.
                            this.Created = objImageItem.DateTime;
                        }
                        catch (System.Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "SetAsciiPropertyValue", exp);
                        }
                        break;

                    //Photographer---315
                    case "315":
                        objImageItem.Artist = System.Convert.ToString(temp);
                        break;

                    //Copyright holder---33432
                    case "33432":
                        objImageItem.Copyright = System.Convert.ToString(temp);
                        break;

                    //Name of the maker of the image input device
                    case "271":
                        objImageItem.CameraMake = System.Convert.ToString(temp);
                        break;               

                    //Model name of the image input device
                    case "272":
                        objImageItem.CameraModel = System.Convert.ToString(temp);
                        break;           

                    //Date and Time item was created Under EXIF version 2.1 and above. Only on images/cameras that support it.
                    case "36868":
                        // Stored raw. SubSecTimeDigitized from tag 37522 holds the fraction of a
                        // second separately.
                        objImageItem.DateTimeDigitized = System.Convert.ToString(temp);
                        break;     

                    //Time item was created in smaller then one sec
                    case "37522":  
                        objImageItem.SubSecTimeDigitized = System.Convert.ToString(temp);
                        break;                 

                    //Date and Time item was created Under EXIF version 2.1 and above. Only on images/cameras that support it.
                    case "36867":
                        // Stored raw. SubSecTimeOriginal from tag 37521 holds the fraction of a
                        // second separately.
                        objImageItem.DateTimeOriginal = System.Convert.ToString(temp);
                        break; 

                    //Time item was created in smaller then one sec
                    case "37521":   
                        objImageItem.SubSecTimeOriginal = System.Convert.ToString(temp);
                        break; 

                    //Fraction of second when the image got saved Under EXIF version 2.1 and above. Only on images/cameras that support it.
                    case "37520":                        
                        objImageItem.SubSecTime = System.Convert.ToString(temp);                         
                        break;  

                    //Related Sound File
                    case "40964":
                        objImageItem.RelatedSoundFile = System.Convert.ToString(temp);
                        break;  

                    //Value of Spectral sensitivity 
                    case "34852":   
                        objImageItem.SpectralSensitivity = System.Convert.ToString(temp);
                        break;

                    //Defines latitude type
                    case "19":
                        // Uses GetDestLatitudeRef, which maps N and S just as GetGPSLatitudeRef
                        // does.
                        objImageItem.GPSDestLatitudeRef = this.GetDestLatitudeRef(System.Convert.ToString(temp));
                        break;

                    //defines longitude type
                    case "21":  
                        // Reuses GetGPSLongitudeRef for the destination's E or W.
                        objImageItem.GPSDestLongitudeRef = this.GetGPSLongitudeRef(System.Convert.ToString(temp));
                        break;                   

                    //GPS Map Datum used for Measurement
                    case "18":  
                        // The datum name is kept verbatim.
                        objImageItem.GPSMapDatum = System.Convert.ToString(temp);
                        break;

                    //Date place on earth was measured
                    case "29":  
                        objImageItem.GPSDateStamp = System.Convert.ToString(temp);
                        break;

                    //Type of computer system
                    case "316":
                        objImageItem.HostComputer = System.Convert.ToString(temp);
                        break;

                    //Image Description or ttile
                    case "270":  
                        objImageItem.ImageDescription = System.Convert.ToString(temp);
                        break;

                    //Ink names
                    case "333":  
                        objImageItem.InkNames = System.Convert.ToString(temp);
                        break;

                    //Software used
                    case "305":
                        objImageItem.SoftwareUsed = System.Convert.ToString(temp);
                        break;

                    //Target Printer to use with subtractive Colour space
                    case "337":  
                        objImageItem.TargetPrinter = System.Convert.ToString(temp);
                        break;

                }

            }
            catch (System.Exception ex)
            {
                // Catches bad lengths and decoding failures; the tag is then skipped.
                m_objLogFile.LogError(CLASS_NAME, "SetAsciiPropertyValue", ex);
            }
            finally
            {
                property = null;
                temp = null;
                objAscii = null;
            }
        }
        /// <summary>
        /// Maps N and S to latitude labels and passes any other text through. It has no try, so any
        /// exception would surface in SetAsciiPropertyValue's catch.
        /// </summary>
        private string GetDestLatitudeRef(string latRef)
        {
            string sTemp = latRef;

            switch (latRef)
            {
                case "N":
                    sTemp = NORTH_LATITUDE;
                    break;
                case "S":
                    sTemp = SOUTH_LATITUDE;
                    break;
            }
            return sTemp;
        }
        private string GetGPSDestDistanceRef(string DestDistRef)
        {
            // In this lookup, "N" means knots, as it does in GetGPSSpeedRef.
            string strTemp = DestDistRef;
            try
            {
                switch (DestDistRef)
                {
                    case "K":
                        strTemp = KILOMETERS;
                        break;
                    case "M":
                        strTemp = MILES;
                        break;
                    case "N":
                        strTemp = KNOTS;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Logged under the name GPSDestDistanceRef.
                m_objLogFile.LogError(CLASS_NAME, "GPSDestDistanceRef", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// T and M become true or magnetic direction labels.
        /// </summary>
        private string GetGPSTrackRef(string TrackRef)
        {
            string strTemp = TrackRef;

            try
            {
                switch (TrackRef)
                {
                    case "T":
                        strTemp = TRUE_DIRECTION;
                        break;
                    case "M":
                        strTemp = MAGNETIC_DIRECTION;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSTrackRef", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Same mapping as GetGPSTrackRef, applied to tag 23.
        /// </summary>
        private string GetGPSDestBearingRef(string DestBearingRef)
        {
            string strTemp = DestBearingRef;
            try
            {
                switch (DestBearingRef)
                {
                    case "T":
                        strTemp = TRUE_DIRECTION;
                        break;
                    case "M":
                        strTemp = MAGNETIC_DIRECTION;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSDestBearingRef", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Same mapping as GetGPSTrackRef, applied to tag 16.
        /// </summary>
        private string GetGPSImageDirectionRef(string ImageDirRef)
        {
            string strTemp = ImageDirRef;

            try
            {
                switch (ImageDirRef)
                {
                    case "T":
                        strTemp = TRUE_DIRECTION;
                        break;
                    case "M":
                        strTemp = MAGNETIC_DIRECTION;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSImageDirectionRef", ex);
            }

            return strTemp;
        }
        private string GetGPSSpeedRef(string GpsSpeedRef)
        {
            string strTemp = GpsSpeedRef;

            try
            {
                switch (GpsSpeedRef)
                {
                    case "K":
                        // K and M get full unit text built inline, while N returns the shared
                        // KNOTS label without "per hour".
                        strTemp = "Kilometers per hour";
                        break;
                    case "M":
                        strTemp = "Miles per hour";
                        break;
                    case "N":
                        strTemp = KNOTS;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSSpeedRef", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Only "2" and "3" are translated.
        /// </summary>
        private string GetGPSMeasureMode(string measureMode)
        {
            string strTemp = measureMode;

            try
            {
                switch (measureMode)
                {
                    case "2":
                        strTemp = TwoDimensionalMeasurement;
                        break;
                    case "3":
                        strTemp = ThreeDimensionalMeasurement;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSMeasureMode", ex);
            }

            return strTemp;
        }
        private string GetColorSpaceString(string colorSpace)
        {
            string sTemp = null;

            try
            {
                // Unlike the other lookups there is no pass-through: every code other than "1",
                // such as "2" or "65535", becomes Uncalibrated.
                switch (colorSpace)
                {
                    //sRGB
                    case "1":
                        sTemp = sRGB;
                        break;

                    //Uncalibrated
                    default:
                        sTemp = Uncalibrated;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetColorSpaceString", ex);
            }
            return sTemp;
        }

        /// <summary>
        /// This function sets properties for Int16 property
        /// </summary>
        /// <param name="objImageItem">Object of ImageItem class in which property value will be set</param>
        /// <param name="property">Proerty value</param>
        private void SetInt16PropertyValue(PropertyItem property, ref ImageItem objImageItem)
        {
            object temp = null;
            try
            {
                // Reads only the first two bytes, as an unsigned 16-bit number in machine byte
                // order. A multi-value tag keeps just its first entry, and fewer than two bytes
                // throws and is logged.
                temp = System.BitConverter.ToUInt16(property.Value, 0);

                // Ids are matched as decimal text. Unknown ids fall to the empty default.
                switch (property.Id.ToString())
                {
                    //Metering Mode---37383       0x9207
                    case "37383":
                        // The decimal text of the code goes to GetMeteringModeString. For example,
                        // 2 gives CenterWeightedAverage.
                        if (temp != null)
                        objImageItem.MeteringMode = this.GetMeteringModeString(temp.ToString());
                        break;

                    //YCbCr Positioning---531       0x213
                    case "531":
                        if (temp != null)
                        objImageItem.YCbCrPositioning = this.GetYCbCrPositioningString(temp.ToString());
                        break;

                    //Exposure Program---34850       0x8822
                    case "34850":
                        // The code's digits go to GetExposureProgramString. For example, 3 gives
                        // Aperture Priority.
                        if (temp != null)
                        objImageItem.ExposureProgram = GetExposureProgramString(temp.ToString());
                        break;

                    //Flash State---37385        0x9209
                    case "37385":
                        // Reads the same two bytes again, this time as a signed short. A value of
                        // 0x8000 or more therefore arrives negative, ConvertDecimalToHex returns
                        // null, and GetFlashStatus falls back to the negative number's text.
                        if (temp != null)
                        objImageItem.FlashStatus = this.GetFlashStatus(System.BitConverter.ToInt16(property.Value, 0));
                        break;

                    //ColorSpace     
                    case "40961":
                        // ColorSpace from this SHORT tag yields only sRGB or Uncalibrated. A later
                        // tag 50970, if present, overwrites it.
                        if (temp != null)
                        objImageItem.ColorSpace = GetColorSpaceString(temp.ToString());
                        break;

                    //Light Source---37384         0x9208
                    case "37384":
                        // Codes without a label, such as 5, stay as digits.
                        objImageItem.LightSource = this.GetExifLightSource(temp.ToString());
                        break;

                    //Custom Rendered---41985         0xA401
                    case "41985":
                        objImageItem.CustomRendered = this.GetCustomRenderedString(temp.ToString());
                        break;

                    //White Balance---41987
                    case "41987":
                        objImageItem.WhiteBalance = this.GetWhiteBalanceString(temp.ToString());
                        break;

                    //Scene Capture Type
                    case "41990":
                        objImageItem.SceneCaptureType = this.GetSceneCaptureType(temp.ToString());
                        break;

                    //Gain Control
                    case "41991":
                        objImageItem.GainControl = this.GetGainControl(temp.ToString());
                        break;

                    //Contrast
                    case "41992":
                        objImageItem.Contrast = this.GetContrast(temp.ToString());
                        break;

                    //Saturation
                    case "41993":
                        objImageItem.Saturation = this.GetSaturation(temp.ToString());
                        break;

                    //Sharpness
                    case "41994":
                        objImageItem.Sharpness = this.GetSharpness(temp.ToString());
                        break;

                    //Subject Distance Range
                    case "41996":
                        // Writes the range label only if SubjectDistance is still empty. If tag
                        // 41996 comes before tag 37382 in PropertyItems, the rational value later
                        // overwrites this label.
                        if (objImageItem.SubjectDistance == null)
                        objImageItem.SubjectDistance = this.GetSubjectDistanceRange(temp.ToString());
                        break;

                    //Differential---30
                    case "30":
                        // The differential flag is a GPS SHORT tag, so it is handled here and not
                        // in the rational reader.
                        objImageItem.GPSDifferential = this.GetGPSDifferential(temp.ToString());
                        break;

                    //Focal Plane Resolution Unit---37392
                    case "37392":
                        // Unlisted codes stay as digits.
                        objImageItem.FocalPlaneResolutionUnit = this.GetFocalPlaneResolutionUnit(System.Convert.ToString(temp));
                        break;

                    //ISO Speed Rantings of Camera---34855 
                    case "34855": 
                        // Only the first ISO value is kept.
                        objImageItem.ISOSpeedRatings = System.Convert.ToString(temp);
                        break;

                    //Image Compression Type---259       0x103
                    case "259":
                        // For example, code 7 gives "JPEG" and 5 gives "LZW". Unknown codes stay
                        // as digits.
                        objImageItem.Compression = this.GetCompression(System.Convert.ToString(temp));
                        break;

                    //Bits per pixel---258        0x102                    
                    case "258":
                        objImageItem.BitsPerSample = System.Convert.ToString(temp);
                        break;

                    //Sensing Method---37399
                    case "37399":
                        objImageItem.SensingMethod = this.GetSensingMethod(System.Convert.ToString(temp));
                        break;

                    //SubjectLocation---37396
                    case "37396":
                        objImageItem.SubjectLocation = System.Convert.ToString(temp);
                        break;                  

                    //ExtraSamples---338
                    case "338":  
                        objImageItem.ExtraSamples = System.Convert.ToString(temp);
                        break;

                    //FillOrder---266
                    case "266": 
                        objImageItem.FillOrder = this.GetFillOrder(System.Convert.ToString(temp));
                        break;

                    //Gray Response Unit---290       0x122 
                    case "290":
                        // For example, code 2 gives "0.01".
                        objImageItem.GrayResponseUnit = this.GetGrayResponseUnit(System.Convert.ToString(temp));
                        break;

                    case "321":
                        objImageItem.HalftoneHints = System.Convert.ToString(temp);
                        break;

                    //Ink set
                    case "332":
                        // For example, code 1 gives "CMYK".
                        objImageItem.Inkset = this.GetInkSet(System.Convert.ToString(temp));
                        break;

                    //JPEG Restart Interval length
                    case "515":
                        objImageItem.JPEGRestartInterval = System.Convert.ToString(temp);
                        break;

                    //Device dependent number of Inks
                    case "334":
                        objImageItem.NumberOfInks = System.Convert.ToString(temp);
                        break;

                    //Image Orientation
                    case "274":
                        // For example, code 8 gives "Rotate 270 CW".
                        objImageItem.Orientation = this.GetOrientation(System.Convert.ToString(temp));
                        break;

                    //PhotometricInterp          
                    case "262":
                        // For example, code 2 gives "RGB" and code 6 gives "YCbCr".
                        objImageItem.PhotometricInterp = GetPhotometricInterp(System.Convert.ToString(temp));
                        break;

                    //Planer Type Data storage
                    case "284":
                        objImageItem.PlanarConfig = this.GetPlanarConfig(System.Convert.ToString(temp));
                        break;

                    //Predictor to be Used with LZW encoding
                    case "317":
                        objImageItem.Predictor = this.GetPredictor(System.Convert.ToString(temp));
                        break;

                    //Describes How Data should be used
                    case "339":
                        objImageItem.SampleFormat = this.GetSampleFormat(System.Convert.ToString(temp));
                        break;

                    //SamplesPerPixel          
                    case "277":
                        objImageItem.SamplesPerPixel = System.Convert.ToString(temp);
                        break;

                    //Values of MaxSampleValues in that channel                               
                    case "341":
                        objImageItem.SMaxSampleValue = System.Convert.ToString(temp);
                        break;

                    //Values of MinSampleValues in that channel                           
                    case "340":
                        objImageItem.SMinSampleValue = System.Convert.ToString(temp);
                        break;

                    //Thresholding
                    case "263":
                        objImageItem.ThreshHolding = this.GetThreshHolding(System.Convert.ToString(temp));
                        break;

                    //The Available Tile Byte Tables                             
                    case "325":
                        objImageItem.TileByteCounts = System.Convert.ToString(temp);
                        break;

                    //Tile Length Table                                                    
                    case "323":
                        objImageItem.TileLength = System.Convert.ToString(temp);
                        break;

                    //Tile Offset Table                                                    
                    case "324":
                        objImageItem.TileOffset = System.Convert.ToString(temp);
                        break;

                    //Tile width
                    case "322":
                        objImageItem.TileWidth = System.Convert.ToString(temp);
                        break;

                    //Typical doubling of Range upper limit and adding black level for YCbCr data like  
                    case "342":
                        objImageItem.TransferRange = System.Convert.ToString(temp);
                        break;

                    case "265":
                        // Unsigned values above 32767 overflow Convert.ToInt16. The exception is
                        // logged and CellHeight stays -1.
                        objImageItem.CellHeight = System.Convert.ToInt16(temp);
                        break;

                    case "264":
                        // The same 16-bit signed limit applies to CellWidth.
                        objImageItem.CellWidth = (System.Convert.ToInt16(temp));
                        break;

                    // SHORT tags not listed above are ignored.
                    default:
                        
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetInt16PropertyValue", ex);
            }
            finally
            {
                property = null;
                temp = null;
            }
        }
        /// <summary>
        /// Maps codes 1 to 3 and passes other codes through.
        /// </summary>
        private string GetThreshHolding(string threshold)
        {
            string strTemp = threshold;

            switch (threshold)
            {
                case "1":
                    strTemp = THRESHOLDING_NO_DITHERING_HALFTONING;
                    break;
                case "2":
                    strTemp = THRESHOLDING_ORDERED_DITHER_HALFTONE;
                    break;
                case "3":
                    strTemp = THRESHOLDING_RANDOMIZED_DITHER;
                    break;
            }

            return strTemp;
        }
        /// <summary>
        /// Maps codes 1 to 6 and passes other codes through. Two of the labels end with a trailing
        /// space.
        /// </summary>
        private string GetSampleFormat(string format)
        {
            string strTemp = format;

            switch (format)
            {
                case "1":
                    strTemp = SAMPLE_FORMAT_UNSIGNED;
                    break;
                case "2":
                    strTemp = SAMPLE_FORMAT_SIGNED;
                    break;
                case "3":
                    strTemp = SAMPLE_FORMAT_FLOAT;
                    break;
                case "4":
                    strTemp = SAMPLE_FORMAT_UNDEFINED;
                    break;
                case "5":
                    strTemp = SAMPLE_FORMAT_COMPLEX_INT;
                    break;
                case "6":
                    strTemp = SAMPLE_FORMAT_COMPLEX_FLOAT;
                    break;
            }

            return strTemp;
        }
        /// <summary>
        /// Maps codes 1 and 2 and passes other codes through.
        /// </summary>
        private string GetPredictor(string predictorVal)
        {
            string strTemp = predictorVal;

            switch (predictorVal)
            {
                case "1":
                    strTemp = PREDICTOR_NONE;
                    break;
                case "2":
                    strTemp = PREDICTOR_HORD_DIFF;
                    break;
            }

            return strTemp;
        }
        /// <summary>
        /// Maps codes 1 and 2 to Chunky and Planar and passes other codes through.
        /// </summary>
        private string GetPlanarConfig(string config)
        {
            string strTemp = config;

            switch (config)
            {
                case "1":
                    strTemp = PLANAR_CHUNKY;
                    break;
                case "2":
                    strTemp = PLANAR_PLANAR;
                    break;
            }

            return strTemp;
        }
        /// <summary>
        /// Code 7 and any unlisted code are returned as their digits.
        /// </summary>
        private string GetPhotometricInterp(string interp)
        {
            string strTemp = interp;

            switch (interp)
            {
                case "0":
                    strTemp = PHOTOMETRIC_INTERP_WHITE_ZERO;
                    break;
                case "1":
                    strTemp = PHOTOMETRIC_INTERP_BLACK_ZERO;
                    break;
                case "2":
                    strTemp = PHOTOMETRIC_INTERP_RGB;
                    break;
                case "3":
                    strTemp = PHOTOMETRIC_INTERP_RGB_PALETTE;
                    break;
                case "4":
                    strTemp = PHOTOMETRIC_INTERP_TRANSPARENCY_MASK;
                    break;
                case "5":
                    strTemp = PHOTOMETRIC_INTERP_CMYK;
                    break;
                case "6":
                    strTemp = PHOTOMETRIC_INTERP_YCBCR;
                    break;
                case "8":
                    strTemp = PHOTOMETRIC_INTERP_CIELAB;
                    break;
                case "9":
                    strTemp = PHOTOMETRIC_INTERP_ICCLAB;
                    break;
                case "10":
                    strTemp = PHOTOMETRIC_INTERP_ITULAB;
                    break;
                case "32803":
                    strTemp = PHOTOMETRIC_INTERP_COLOR_FILTER_ARRAY;
                    break;
                case "32844":
                    strTemp = PHOTOMETRIC_INTERP_PIXAR_LOGL;
                    break;
                case "32845":
                    strTemp = PHOTOMETRIC_INTERP_PIXAR_LOGLuv;
                    break;
                case "34892":
                    strTemp = PHOTOMETRIC_INTERP_LINEAR_LAW;
                    break;
            }

            return strTemp;
        }
        /// <summary>
        /// Maps codes 1 to 8 and passes any other value, such as "9", through unchanged.
        /// </summary>
        private string GetOrientation(string orientation)
        {
            string strTemp = orientation;

            switch (orientation)
            {
                case "1":
                    strTemp = ORIENTATION_HORZ;
                    break;
                case "2":
                    strTemp = ORIENTATION_MIRROR_HORZ;
                    break;
                case "3":
                    strTemp = ORIENTATION_ROTATE_180;
                    break;
                case "4":
                    strTemp = ORIENTATION_MIRROR_VERT;
                    break;
                case "5":
                    strTemp = ORIENTATION_MIRROR_HORZ_ROTATE_270;
                    break;
                case "6":
                    strTemp = ORIENTATION_ROTATE_90;
                    break;
                case "7":
                    strTemp = ORIENTATION_MIRROR_HORZ_ROTATE_90;
                    break;
                case "8":
                    strTemp = ORIENTATION_ROTATE_270;
                    break;
            }

            return strTemp;
        }

        /// <summary>
        /// This function gets inkset type as string
        /// </summary>
        /// <param name="inkSet">Inkset code</param>
        /// <returns>Inkset as string</returns>
        private string GetInkSet(string inkSet)
        {
            string strTemp = inkSet;

            switch (inkSet)
            {
                case "1":
                    // Writes the same text as the INKSET_CMYK constant, but as a literal.
                    strTemp = "CMYK";
                    break;
                case "2":
                    strTemp = INKSET_NOT_CMYK;
                    break;
            }

            return strTemp;
        }

        /// <summary>
        /// This function gets gray response unit as string
        /// </summary>
        /// <param name="responceUnit">Gray response code</param>
        /// <returns>Gray response unit as string</returns>
        private string GetGrayResponseUnit(string responceUnit)
        {
            // Code 3, for example, becomes "0.0001". Unknown codes pass through.
            string strTemp = responceUnit;

            switch (responceUnit)
            {
                case "1":
                    strTemp = GRAY_RESPONSE_UNIT_01;
                    break;
                case "2":
                    strTemp = GRAY_RESPONSE_UNIT_001;
                    break;
                case "3":
                    strTemp = GRAY_RESPONSE_UNIT_0001;
                    break;
                case "4":
                    strTemp = GRAY_RESPONSE_UNIT_1E05;
                    break;
                case "5":
                    strTemp = GRAY_RESPONSE_UNIT_1E06;
                    break;
            }

            return strTemp;
        }
      
        /// <summary>
        /// Maps codes 1 and 2 and passes other codes through.
        /// </summary>
        private string GetFillOrder(string order)
        {
            string sTemp = order;

            try
            {
                switch (order)
                {
                    case "1":
                        sTemp = FILL_ORDER_NORMAL;
                        break;
                    case "2":
                        sTemp = FILL_ORDER_RESERVED;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFillOrder", ex);
            }
            finally
            {
                order = null;
            }

            return sTemp;
        }
        /// <summary>
        /// Maps codes 1 to 8 and passes other codes through.
        /// </summary>
        private string GetSensingMethod(string sensing)
        {
            string sTemp = sensing;

            try
            {
                switch (sensing)
                {
                    case "1":
                        sTemp = SENSING_METHOD_MONOCHROME;
                        break;
                    case "2":
                        sTemp = SENSING_METHOD_ONE_CHIP;
                        break;
                    case "3":
                        sTemp = SENSING_METHOD_TWO_CHIP;
                        break;
                    case "4":
                        sTemp = SENSING_METHOD_THREE_CHIP;
                        break;
                    case "5":
                        sTemp = SENSING_METHOD_COLOR_SEQUENTIAL;
                        break;
                    case "6":
                        sTemp = SENSING_METHOD_MONOCHROME_LINEAR;
                        break;
                    case "7":
                        sTemp = SENSING_METHOD_TRILINEAR;
                        break;
                    case "8":
                        sTemp = SENSING_METHOD_COLOR_SEQUENTIAL_LINEAR;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSensingMethod", ex);
            }
            return sTemp;
        }

        /// <summary>
        /// This function gets Compression as string
        /// </summary>
        /// <param name="compression">Compression code</param>
        /// <returns></returns>
        private string GetCompression(string compression)
        {
            string strTemp = compression;

            try
            {
                // Both "7" and "99" give "JPEG". Any code without a case is returned as its
                // digits.
                switch (compression)
                {
                    case "1":
                        strTemp = COMPRESSION_UNCOMPRESSED;
                        break;
                    case "2":
                        strTemp = COMPRESSION_CCITT1D;
                        break;
                    case "3":
                        strTemp = COMPRESSION_T4GROUP3_FAX;
                        break;
                    case "4":
                        strTemp = COMPRESSION_T6GROUP4_FAX;
                        break;
                    case "5":
                        strTemp = COMPRESSION_LZW;
                        break;
                    case "6":
                        strTemp = COMPRESSION_JPEG_OLD_STYLE;
                        break;
                    case "7":
                        strTemp = COMPRESSION_JPEG;
                        break;
                    case "8":
                        strTemp = COMPRESSION_ADOBE_DEFLATE;
                        break;
                    case "9":
                        strTemp = COMPRESSION_JBIGBW;
                        break;
                    case "10":
                        strTemp = COMPRESSION_JBIGCOLOR;
                        break;
                    case "99":
                        strTemp = COMPRESSION_JPEG;
                        break;
                    case "262":
                        strTemp = COMPRESSION_KODAK262;
                        break;
                    case "32766":
                        strTemp = COMPRESSION_NEXT;
                        break;
                    case "32767":
                        strTemp = COMPRESSION_SONY_ARW;
                        break;
                    case "32769":
                        strTemp = COMPRESSION_PACKED_RAW;
                        break;
                    case "32770":
                        strTemp = COMPRESSION_SAMGSUNG_SRW;
                        break;
                    case "32771":
                        strTemp = COMPRESSION_CCIRLEW;
                        break;
                    case "32773":
                        strTemp = COMPRESSION_PACKBITS;
                        break;
                    case "32809":
                        strTemp = COMPRESSION_THUNDERSCAN;
                        break;
                    case "32867":
                        strTemp = COMPRESSION_KODAK_KDC;
                        break;
                    case "32895":
                        strTemp = COMPRESSION_IT8CTPAD;
                        break;
                    case "32896":
                        strTemp = COMPRESSION_IT8LW;
                        break;
                    case "32897":
                        strTemp = COMPRESSION_IT8MP;
                        break;
                    case "32898":
                        strTemp = COMPRESSION_IT8BL;
                        break;
                    case "32908":
                        strTemp = COMPRESSION_PIXAR_FILM;
                        break;
                    case "32909":
                        strTemp = COMPRESSION_PIXAR_LOG;
                        break;
                    case "32946":
                        strTemp = COMPRESSION_DEFLATE;
                        break;
                    case "32947":
                        strTemp = COMPRESSION_DCS;
                        break;
                    case "34661":
                        strTemp = COMPRESSION_JBIG;
                        break;
                    case "34676":
                        strTemp = COMPRESSION_SGILOG;
                        break;
                    case "34677":
                        strTemp = COMPRESSION_SGILOG24;
                        break;
                    case "34712":
                        strTemp = COMPRESSION_JPEG2000;
                        break;
                    case "34713":
                        strTemp = COMPRESSION_NIKON_NEF;
                        break;
                    case "34715":
                        strTemp = COMPRESSION_JBIG2_TIFF_FX;
                        break;
                    case "34718":
                        strTemp = COMPRESSION_MDI_BINARY;
                        break;
                    case "34719":
                        strTemp = COMPRESSION_MDI_PROGRESSIVE;
                        break;
                    case "34720":
                        strTemp = COMPRESSION_MDI_VECTOR;
                        break;
                    case "34892":
                        strTemp = COMPRESSION_LOSSY_JPEG;
                        break;
                    case "65000":
                        strTemp = COMPRESSION_KODAK_DCR;
                        break;
                    case "65535":
                        strTemp = COMPRESSION_PENTAX_PEF;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCompression", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// For example, code 2 gives "inches" and 4 gives "mm".
        /// </summary>
        private string GetFocalPlaneResolutionUnit(string ResoultionUnit)
        {
            string sTemp = ResoultionUnit;

            try
            {
                switch (ResoultionUnit)
                {
                    case "1":
                        sTemp = FOCAL_PLANE_RES_UNIT_NONE;
                        break;
                    case "2":
                        sTemp = FOCAL_PLANE_RES_INCHES;
                        break;
                    case "3":
                        sTemp = FOCAL_PLANE_RES_CM;
                        break;
                    case "4":
                        sTemp = FOCAL_PLANE_RES_MM;
                        break;
                    case "5":
                        sTemp = FOCAL_PLANE_RES_UM;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFocalPlaneResolutionUnit", ex);
            }
            finally
            {
                ResoultionUnit = null;
            }
            return sTemp;
        }
        /// <summary>
        /// Maps "0" and "1" and passes other codes through.
        /// </summary>
        private string GetGPSDifferential(string differentialType)
        {
            string strTemp = differentialType;

            try
            {
                switch (differentialType)
                {
                    case "0":
                        strTemp = MEASUREMENT_WITHOUT_DIFFERENTIAL;
                        break;
                    case "1":
                        strTemp = DIFFERENTIAL_CORRECTION_APPLIED;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSDifferential", ex);
            }

            return strTemp;
        }
        /// <summary>
        /// Only reached while SubjectDistance is null, as guarded in SetInt16PropertyValue.
        /// </summary>
        private string GetSubjectDistanceRange(string rangeType)
        {
            string strTemp = rangeType;
            try
            {
                switch (rangeType)
                {
                    case "0":
                        strTemp = UNKNOWN;
                        break;
                    case "1":
                        strTemp = MACRO;
                        break;
                    case "2":
                        strTemp = CLOSE_VIEW;
                        break;
                    case "3":
                        strTemp = DISTANT_VIEW;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSubjectDistanceRange", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Maps codes 0 to 2 and passes other codes through.
        /// </summary>
        private string GetSharpness(string SharpnessType)
        {
            string strTemp = SharpnessType;

            try
            {
                switch (SharpnessType)
                {
                    case "0":
                        strTemp = NORMAL;
                        break;
                    case "1":
                        strTemp = SOFT;
                        break;
                    case "2":
                        strTemp = HARD;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSharpness", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Maps codes 0 to 2 and passes other codes through.
        /// </summary>
        private string GetSaturation(string SaturationType)
        {
            string strTemp = SaturationType;

            try
            {
                switch (SaturationType)
                {
                    case "0":
                        strTemp = NORMAL;
                        break;
                    case "1":
                        strTemp = LOW_SATURATION;
                        break;
                    case "2":
                        strTemp = HIGH_SATURATION;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSaturation", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Maps codes 0 to 2 and passes other codes through.
        /// </summary>
        private string GetContrast(string ContrastType)
        {
            string strTemp = ContrastType;

            try
            {
                switch (ContrastType)
                {
                    case "0":
                        strTemp = NORMAL;
                        break;
                    case "1":
                        strTemp = SOFT;
                        break;
                    case "2":
                        strTemp = HARD;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetContrast", ex);
            }
            return strTemp;
        }

        /// <summary>
        ///  This function gives scene capture type
        /// </summary>
        /// <param name="type">Capture type code</param>
        /// <returns></returns>
        private string GetSceneCaptureType(string type)
        {
            // Maps codes 0 to 3 and passes other codes through.
            string strTemp = type;

            try
            {
                switch (type)
                {
                    case "0":
                        strTemp = STANDARD;
                        break;
                    case "1":
                        strTemp = LANDSCAPE;
                        break;
                    case "2":
                        strTemp = PORTRAIT;
                        break;
                    case "3":
                        strTemp = NIGHT_SCENE;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSceneCaptureType", ex);
            }

            return strTemp;
        }

        /// <summary>
        /// This function gives gain control type
        /// </summary>
        /// <param name="controlType">Control type code</param>
        /// <returns></returns>
        private string GetGainControl(string controlType)
        {
            // Maps codes 0 to 4 and passes other codes through.
            string strTemp = controlType;

            try
            {
                switch (controlType)
                {
                    case "0":
                        strTemp = NONE;
                        break;
                    case "1":
                        strTemp = LOW_GAIN_UP;
                        break;
                    case "2":
                        strTemp = HIGH_GAIN_UP;
                        break;
                    case "3":
                        strTemp = LOW_GAIN_DOWN;
                        break;
                    case "4":
                        strTemp = HIGH_GAIN_DOWN;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGainControl", ex);
            }

            return strTemp;
        }
        /// <summary>
        /// Maps "0" and "1" and passes other codes through.
        /// </summary>
        private string GetWhiteBalanceString(string WhiteBalance)
        {
            string strTemp = WhiteBalance;
            try
            {
                switch (WhiteBalance)
                {
                    case "0":
                        strTemp = AUTO_WHITE_BALANCE;
                        break;
                    case "1":
                        strTemp = MANUAL_WHITE_BALANCE;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetWhiteBalanceString", ex);
            }

            return strTemp;
        }

        /// <summary>
        /// This function gets GPS status
        /// </summary>
        /// <param name="Status">GPS status</param>
        /// <returns></returns>
        private string GetGPSStatus(string Status)
        {
            // Maps "A" and "V" and passes other text through.
            string strTemp = Status;

            try
            {
                switch (Status)
                {
                    case "A":
                        strTemp = MEASUREMENT_IN_PROGRESS;
                        break;
                    case "V":
                        strTemp = MEASUREMENT_INTEROPERABILITY;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetGPSStatus", ex);
            }
            return strTemp;
        }
        private string GetExposureProgramString(string GetExposureProgram)
        {
            // Maps codes 0 to 9 and passes other codes through. The input always comes from a
            // number's text in SetInt16PropertyValue.
            string strTemp = GetExposureProgram.ToString();

            try
            {
                switch (GetExposureProgram)
                {
                    case "0":
                        strTemp = NOT_DEFINED;
                        break;
                    case "1":
                        strTemp = MANUAL;
                        break;
                    case "2":
                        strTemp = NORMAL_PROGRAM;
                        break;
                    case "3":
                        strTemp = APERTURE_PRIORITY;
                        break;
                    case "4":
                        strTemp = SHUTTER_PRIORITY;
                        break;
                    case "5":
                        strTemp = CREATIVE_PROGRAM;
                        break;
                    case "6":
                        strTemp = ACTION_PROGRAM;
                        break;
                    case "7":
                        strTemp = PORTRAIT_MODE;
                        break;
                    case "8":
                        strTemp = LANDSCAPE_MODE;
                        break;
                    case "9":
                        strTemp = BULB;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetExposureProgramString", ex);
            }
            return strTemp;
        }

        /// <summary>
        /// This function gets hex value of an integer
        /// </summary>
        /// <param name="DecimalNum">Integer</param>
        /// <returns>Hex value of the integer</returns>
        internal string ConvertDecimalToHex(int DecimalNum)
        {
            // Builds upper-case hex without a prefix or padding. GetFlashStatus and GetGPSVersion
            // rely on it.
            string num = null;
            string resultValue = null;

            try
            {
                // Zero needs this special case because the loop below never runs for it.
                if (DecimalNum == 0)
                    resultValue = "0";

                // Negative input also skips the loop and, having no special case, returns null.
                while (DecimalNum > 0)
                {
                    // For example, 77 % 16 = 13 gives "D", then 77 / 16 = 4 gives "4", so the
                    // result is "4D".
                    int intRemainder = DecimalNum % 16;
                    switch (intRemainder.ToString())
                    {
                        case "10":
                            num = "A";
                            break;
                        case "11":
                            num = "B";
                            break;
                        case "12":
                            num = "C";
                            break;
                        case "13":
                            num = "D";
                            break;
                        case "14":
                            num = "E";
                            break;
                        case "15":
                            num = "F";
                            break;
                        default:
                            num = intRemainder.ToString();
                            break;
                    }
                    // Each new digit is prepended, so the least significant digit ends up
                    // rightmost. On the first pass resultValue is null, which string concatenation
                    // treats as empty.
                    resultValue = num + resultValue;
                    // Integer division drops the digit just emitted and ends the loop at 0.
                    DecimalNum /= 16;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ConvertDecimalToHex", ex);
            }
            return resultValue;
        }

        /// <summary>
        /// This function gets YCbCr positioning type
        /// </summary>
        /// <param name="YCbCrPositioning">positioning type code</param>
        /// <returns>Postioning type</returns>
        private string GetYCbCrPositioningString(string YCbCrPositioning)
        {
            // Maps "1" and "2" and passes other codes through.
            string strTemp = YCbCrPositioning.ToString();
            
            try
            {
                switch (YCbCrPositioning)
                {
                    case "1":
                        strTemp = CENTERED;
                        break;
                    case "2":
                        strTemp = COSITED;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetYCbCrPositioningString", ex);
            }
            return strTemp;
        }

        /// <summary>
        /// This function gets metering mode type as string
        /// </summary>
        /// <param name="MeteringNum">Metering code</param>
        /// <returns>Metering type as string</returns>
        private string GetMeteringModeString(string MeteringNum)
        {
            // For example, "3" gives Spot and "255" gives Other. Unknown codes pass through.
            string strTemp = MeteringNum.ToString();

            try
            {
                switch (MeteringNum)
                {
                    case "0":
                        strTemp = UNKNOWN;
                        break;

                    case "1":
                        strTemp = AVERAGE;
                        break;

                    case "2":
                        strTemp = CENTER_WEIGHTED_AVERAGE;
                        break;

                    case "3":
                        strTemp = SPOT;
                        break;

                    case "4":
                        strTemp = MULTISPOT;
                        break;

                    case "5":
                        strTemp = PATTERN;
                        break;

                    case "6":
                        strTemp = PARTIAL;
                        break;

                    case "255":
                        strTemp = OTHER;
                        break;
                }

            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMeteringModeString", ex);
            }
            return strTemp;
        }

        /// <summary>
        /// This function sets properties for Undefined Exif type property
        /// </summary>
        /// <param name="objImageItem">Object of ImageItem class in which property value will be set</param>
        /// <param name="PropertyItem">Proerty value</param>
        private void SetUndefinedProperValue(PropertyItem PropertyItem, ref ImageItem objImageItem)
        {
            _ = PropertyItem.Value;
            // The raw byte array is used directly; its meaning depends on the tag id.
            byte[] byteArray = PropertyItem.Value;

            try
            {
                // Ids are matched as decimal text. Unlisted UNDEFINED tags are ignored.
                switch (PropertyItem.Id.ToString())
                {
                    //Exif Version
                    case "36864":
                        // The bytes are decoded with the system default encoding and are not
                        // trimmed.
                        objImageItem.ExifVersion = System.Text.Encoding.Default.GetString(byteArray);
                        break;

                    //Components Configuration
                    case "37121":
                        // Each byte becomes a channel name. For example, bytes 1, 2, 3, 0 give
                        // "Y,Cb,Cr,(0)".
                        objImageItem.ComponentsConfiguration = GetComponentsConfiguration(byteArray);
                        break;

                    //Maker Note---37500      0x927C
                    case "37500":
                        // Records only the length. For example, 1024 bytes give "EXIF UNDEFINED
                        // (1024)".
                        objImageItem.MakerNote = "EXIF UNDEFINED (" + byteArray.Length + ")";
                        break;

                    //Flash Pix Version
                    case "40960":
                        // Decoded as text the same way as ExifVersion.
                        objImageItem.FlashpixVersion = System.Text.Encoding.Default.GetString(byteArray);
                        break;

                    //GPS Version---0
                    case "0":
                        // An id of 0 here is matched as the GPS version tag.
                        objImageItem.GPSVersion = this.GetGPSVersion(byteArray);
                        break;

                    //File Source
                    case "41728":
                        // Uses the first byte's digits. A null array gives Convert's empty string
                        // instead, and an empty array gives its type name; neither matches a case,
                        // so either is stored as is.
                        objImageItem.FileSource = this.GetFileSource(byteArray != null && byteArray.Length > 0 ? byteArray[0].ToString() : System.Convert.ToString(byteArray));
                        break;

                    //Scene Type---41729      0xA301
                    case "41729":
                        // Same first-byte rule as FileSource. Only "1" gets a label.
                        objImageItem.SceneType = this.GetSceneType(byteArray != null && byteArray.Length > 0 ? byteArray[0].ToString() : System.Convert.ToString(byteArray));
                        break;

                    //User Comment---37510      0x9286
                    case "37510":
                        // The whole array is decoded with the system default encoding, including
                        // any leading bytes that name the character set.
                        objImageItem.UserComment = System.Text.Encoding.Default.GetString(byteArray);
                        break;                 
                }

            }
            catch (System.Exception ex)
            {
                // Logged under the name GetProperValue.
                m_objLogFile.LogError(CLASS_NAME, "GetProperValue", ex);
            }
            finally
            {
                PropertyItem = null;
            }
        }
        /// <summary>
        /// Only "1" is translated, using a literal that matches SCENE_TYPE_DIRECTLY_PHOTOGRAPHED.
        /// </summary>
        private string GetSceneType(string sceneType)
        {
            string strTemp = sceneType;

            try
            {
                switch (sceneType)
                {
                    case "1":
                        strTemp = "Directly photographed.";
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSceneType", ex);
            }
            return strTemp;
        }
        /// <summary>
        /// Maps codes 1 to 3 and passes other codes through. It has no try block of its own.
        /// </summary>
        private string GetFileSource(string Source)
        {
            string strTemp = Source;

            switch (Source)
            {
                case "1":
                    strTemp = FILE_SOURCE_FILM_SCANNER;
                    break;
                case "2":
                    strTemp = FILE_SOURCE_REFLECTION_PRINT_SCANNER;
                    break;
                case "3":
                    strTemp = FILE_SOURCE_DIGITAL_CAMERA;
                    break;
            }
            Source = null;
            return strTemp;
        }
        private string GetGPSVersion(byte[] propValue)
        {
            // Builds "(a, b, c, d)" from the first four bytes, each one in hex.
            int theByte = 0;
            string gpsString = null;

            try
            {
                // Parsing a byte's own decimal text always succeeds, so theByte equals that byte.
                Int32.TryParse(propValue[0].ToString(), out theByte);
                // ConvertDecimalToHex(0) returns "0", so bytes 2, 2, 0, 0 give "(2, 2, 0, 0)". A
                // byte of 171 gives "AB".
                gpsString = gpsString + "(" + this.ConvertDecimalToHex(theByte);

                Int32.TryParse(propValue[1].ToString(), out theByte);
                gpsString = gpsString + ", " + this.ConvertDecimalToHex(theByte);

                Int32.TryParse(propValue[2].ToString(), out theByte);
                gpsString = gpsString + ", " + this.ConvertDecimalToHex(theByte);

                Int32.TryParse(propValue[3].ToString(), out theByte);
                gpsString = gpsString + ", " + this.ConvertDecimalToHex(theByte) + ")";
            }
            catch (System.Exception ex)
            {
                // With fewer than four bytes, the index throws after part of the text is built.
                // Because the partial text is returned, bytes 2, 2 give "(2, 2".
                m_objLogFile.LogError(CLASS_NAME, "GetGPSVersion", ex);
            }
            finally
            {
                propValue = null;
            }
            return gpsString;
        }

        /// <summary>
        /// This function gets string from component type byte array
        /// </summary>
        /// <param name="componentsConfig">Byte array containing component type</param>
        /// <returns>Component type as string</returns>
        private string GetComponentsConfiguration(byte[] componentsConfig)
        {
            // Stays null for an empty array. A null array throws on Length, is logged, and also
            // yields null.
            string strTemp = null;

            try
            {
                if (componentsConfig.Length > 0)
                {
                    // Every byte is examined. A byte with no case adds nothing.
                    for (int x = 0; x < componentsConfig.Length; x++)
                    {
                        switch (componentsConfig[x].ToString())
                        {
                            case "0":
                                // Each part is written with a leading comma, and the comma before
                                // the first part is trimmed afterwards.
                                strTemp += ",(0)";
                                break;
                            case "1":
                                strTemp += ",Y";
                                break;
                            case "2":
                                strTemp += ",Cb";
                                break;
                            case "3":
                                strTemp += ",Cr";
                                break;
                            case "4":
                                strTemp += ",R";
                                break;
                            case "5":
                                strTemp += ",G";
                                break;
                            case "6":
                                strTemp += ",B";
                                break;
                            case OTHER:
                                strTemp += ",reserved";
                                break;
                        }
                    }
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        // Trim(',') removes the leading comma. For example, ",Y,Cb" becomes
                        // "Y,Cb".
                        strTemp = strTemp.Trim(',');
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetComponentsConfiguration", ex);
            }
            return strTemp;
        }

        /// <summary>
        /// This function gets flash status string
        /// </summary>
        /// <param name="FlashStatus">Flash status code</param>
        /// <returns>Flash status</returns>
        private string GetFlashStatus(int FlashStatus)
        {
            // Stays null only if an exception occurs. Otherwise a label or the number's text is
            // returned.
            string strTemp = null;
            try
            {
                // For example, 25 gives "19", which becomes "0019" after padding. A negative input
                // gives null and skips the padding.
                string sTemp = ConvertDecimalToHex(FlashStatus);
                if (!string.IsNullOrEmpty(sTemp))
                {
                    // Left-pads to four digits so that values match the case strings. Values above
                    // 0xFFFF cannot occur because the input is a 16-bit signed value.
                    sTemp = sTemp.PadLeft(4, '0');
                }
                // Cases use upper-case hex digits, matching ConvertDecimalToHex's letters. For
                // example, 77 gives "004D".
                switch (sTemp)
                {
                    case "0000":
                        strTemp = FLASH_DID_NOT_FIRE;
                        break;
                    case "0001":
                        strTemp = FLASH_FIRED;
                        break;
                    case "0005":
                        strTemp = STROBE_RET_LIGHT_UNDETECTED;
                        break;
                    case "0007":
                        strTemp = STROBE_RET_LIGHT_DETECTED;
                        break;
                    case "0009":
                        strTemp = FLASH_FIRED_COMPULSARY_FLASH_MODE;
                        break;
                    case "000D":
                        strTemp = FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "000F":
                        strTemp = FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0010":
                        strTemp = FLASH_NOT_FIRED_COMP_FLASH_MODE;
                        break;
                    case "0018":
                        strTemp = FLASH_NOT_FIRED_AUTO_MODE;
                        break;
                    case "0019":
                        strTemp = FLASH_FIRED_AUTO_MODE;
                        break;
                    case "001D":
                        strTemp = FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "001F":
                        strTemp = FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0020":
                        strTemp = NO_FLASH_FUNCTION;
                        break;
                    case "0041":
                        strTemp = FLASH_FIRED_RED_EYE_REDUCTION_MODE;
                        break;
                    case "0045":
                        strTemp = FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "0047":
                        strTemp = FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0049":
                        strTemp = FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE;
                        break;
                    case "004D":
                        strTemp = FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "0000 ":
                        strTemp = FLASH_NOT_FIRED;
                        break;
                    case "004F":
                        strTemp = FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0059":
                        strTemp = FLASH_FIRED_AUTO_MODE_RED_EYE_REDUCTION_MODE;
                        break;
                    case "005D":
                        strTemp = FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED_RED_EYE_REDUCTION_MODE;
                        break;
                    case "005F":
                        strTemp = FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED_RED_EYE_REDUCTION_MODE;
                        break;
                    // Unlisted statuses and negative inputs fall back to the decimal text of the
                    // original number.
                    default:
                        strTemp = FlashStatus.ToString();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFlashStatus", ex);
            }

            return strTemp;
        }

        /// <summary>
        /// This function checks whether PropertyTagID is a number or not
        /// </summary>
        /// <param name="tagId">Property ID</param>
        /// <returns>True if the property ID is a number other wise false</returns>
        private bool IsNumber(PropertyTagId tagId)
        {
            // True only when the enum's text form is made entirely of digits, that is, when the
            // value has no named member and Enum.ToString prints the number itself.
            bool isNumber = false;
            // A named member yields its name, which contains letters, so the method returns false
            // for it.
            string str = tagId.ToString();
            for (int intI = 0; intI < str.Length; ++intI)
            {
                // A minus sign is not a digit, so an undefined negative value such as -5 also
                // returns false.
                if (!Char.IsDigit(str[intI]))
                    return false;
                isNumber = true;
            }
            // An empty string never sets isNumber, so it returns false.
            return isNumber;
        }

        /// <summary>
        /// This function gets equivalent Enum type of specified integer
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <param name="number">Integer</param>
        /// <returns>Enum value</returns>
        private T NumToEnum<T>(int number)
        {
            // Enum.ToObject throws ArgumentException when T is not an enum type. Numbers without a
            // named member still convert to an unnamed value.
            return (T)Enum.ToObject(typeof(T), number);
        }
        #endregion
    }
}
