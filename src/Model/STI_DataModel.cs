/*
 * Holds one visit record in static properties, filled page by page and shared across the whole
 * process. It covers provider, visit date, age, sex and patient id, remarks, and one flag per
 * condition or service.
 */
namespace zalvovik.Model
{
    public class STI_DataModel
    {
        /// <summary>
        /// Unlike the page-prefixed properties, this carries no page number and no default.
        /// </summary>
        public static string intProvider {get;set; }
        public static string Page1_selectedProvider { get; set; }
        public static string Page2_vcDate { get; set; }
        public static string Page2_vcAge { get; set; }
        public static string Page2_vcsex { get; set; }
        public static string Page2_vcPatientID { get; set; }
        public static string Page3_otherName { get; set; }
        public static string Page3_vcremarks { get; set; }
        /// <summary>
        /// Each flag is a string defaulting to "0", so a condition never touched on its page still
        /// has a value when the record is read.
        /// </summary>
        public static string Page3_GenitalUlcerVesicular { get; set; } = "0";
        public static string Page3_GenitalUlcerNonVesicular { get; set; } = "0";
        public static string Page3_LowerAbdominalPain { get; set; } = "0";
        public static string Page3_HepatitisB { get; set; } = "0";
        public static string Page3_Gonorrhoea { get; set; } = "0";
        public static string Page3_GenitalUlcer { get; set; } = "0";
        public static string Page3_HIVAIDS { get; set; } = "0";
        public static string Page3_Syphilis { get; set; } = "0";
        public static string Page3_UrethralDischarge { get; set; } = "0";
        public static string Page3_VaginalDischarge { get; set; } = "0";
        public static string Page3_ScrotalSwelling { get; set; } = "0";
        public static string Page3_CervicalCancer { get; set; } = "0";
        public static string Page3_Candidiasis { get; set; } = "0";
        public static string Page3_Herpes { get; set; } = "0";
        public static string Page3_NeonatalConjuctivis { get; set; } = "0";
        public static string Page3_PregnancyTest { get; set; } = "0";
        public static string Page3_TestResults { get; set; } = "0";
        public static string Page3_vcother_service { get; set; } = "0";

    } 

}
