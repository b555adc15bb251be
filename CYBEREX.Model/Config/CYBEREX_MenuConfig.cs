/*
 * Supplies CYBEREX_Menu as the table for BaseConfig's SQL building and holds the menu column names
 * as static strings. CYBEREX_Menu's indexer compares keys against the lower-cased forms of these
 * names, and the same names can be passed to InitalFields to choose columns.
 */
namespace CYBEREX.Model.Config
{
  /// <summary>
  /// Column names of CYBEREX_Menu, used for field lists and by the CYBEREX_Menu indexer.
  /// </summary>
  public class CYBEREX_MenuConfig : BaseConfig
    {
        public override string TableName
        {
            get { return "CYBEREX_Menu"; }
        }

    #region (字段)

            
        		public static string ID = "ID";
		
        		public static string Code = "Code";
		
        		public static string MName = "MName";
		
        		public static string MDesc = "MDesc";
		
        		public static string IsFolder = "IsFolder";
		
        		public static string PCode = "PCode";
		
        		public static string MenuLevel = "MenuLevel";
		
        		public static string Url = "Url";
		
        		public static string Display = "Display";
		
        		public static string OrderNum = "OrderNum";
		
        		public static string IsSystem = "IsSystem";
		
         
    #endregion (字段)
    }
}
