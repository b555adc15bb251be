/*
 * Menu entity tied to the table CYBEREX_Menu through BaseModel. Values arrive either through the
 * typed properties or through the string indexer, which routes a column name to the same setters.
 * Once the constructor has run with true, both paths keep the inherited Params array in step with
 * the fields. A CYBEREX_MenuConfig can be attached, and the base GetParams then picks parameters
 * by name for a command.
 */
using System;
using System.Data.SqlClient;
using CYBEREX.Model.Config;
 
namespace CYBEREX.Model
{
    [Serializable]
    public class CYBEREX_Menu:BaseModel
    {
    
        private int _id;
       	private int _code;
       	private string _mname;
       	private string _mdesc;
       	private bool _isfolder;
       	private int _PCode;
       	private int _menulevel;
       	private string _url;
       	private bool _display;
       	private int _ordernum;
       	private bool _issystem;

        /// <summary>
        /// Defaults to null. No member of this class reads it.
        /// </summary>
        private CYBEREX_MenuConfig _config = null;
        public CYBEREX_MenuConfig Config
        {
            get { return _config; }
            set { _config = value; }
        }

         /// <summary>
         /// Matches the column name against the CYBEREX_MenuConfig names without regard to case and
         /// stops at the first hit. Value types are unboxed directly, so an int column must arrive
         /// as a boxed int: a boxed long or short for ID throws InvalidCastException. A null for a
         /// string column throws NullReferenceException from ToString.
         /// </summary>
         public override  object this[string field]
        {
            set
            {
                // Lowering the key once here means each comparison below only lowers the config
                // name, so "MNAME" and "mname" both reach MName.
                field = field.ToLower();
                if (field.Equals(CYBEREX_MenuConfig.ID.ToLower()))
                {
                    this.ID=((int)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.Code.ToLower()))
                {
                    this.Code=((int)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.MName.ToLower()))
                {
	                this.MName=(value.ToString());return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.MDesc.ToLower()))
                {
	                this.MDesc=(value.ToString());return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.IsFolder.ToLower()))
                {
                    this.IsFolder=((bool)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.PCode.ToLower()))
                {
                    this.PCode=((int)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.MenuLevel.ToLower()))
                {
                    this.MenuLevel=((int)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.Url.ToLower()))
                {
	                this.Url=(value.ToString());return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.Display.ToLower()))
                {
                    this.Display=((bool)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.OrderNum.ToLower()))
                {
                    this.OrderNum=((int)value);return ;
                }
                if (field.Equals(CYBEREX_MenuConfig.IsSystem.ToLower()))
                {
                    this.IsSystem=((bool)value);return ;
                }
                // Reached only when no column name matched, for example the key "Title".
                throw new Exception("实体中不存在此字段！");
            }
        }  

        public override string TableName
        {
            get { return "CYBEREX_Menu"; }
        }

		/// <summary>
		/// Unlike the other fields, Display starts as true, but only on the initialising path. With
		/// false, every field keeps its CLR default, so Display is false and Params stays null.
		/// </summary>
		public CYBEREX_Menu(bool IsInitial)
		{
			_isinitial = IsInitial;
			if(_isinitial)
			{
    	        _id=0;
    	    	_code=0;
    	    	_mname=string.Empty;
    	    	_mdesc=string.Empty;
    	    	_isfolder=false;
    	    	_PCode=0;
    	    	_menulevel=0;
    	    	_url=string.Empty;
    	    	_display=true;
    	    	_ordernum=0;
    	    	_issystem=false;
    	
				// Entries mirror the starting values. Parameter names are the lower-case column
				// names except "@PCode", which SetParam must be given in that exact casing.
				Params = new SqlParameter[] {
				new SqlParameter("@id",_id)
				,new SqlParameter("@code",_code)
				,new SqlParameter("@mname",_mname)
				,new SqlParameter("@mdesc",_mdesc)
				,new SqlParameter("@isfolder",_isfolder)
				,new SqlParameter("@PCode",_PCode)
				,new SqlParameter("@menulevel",_menulevel)
				,new SqlParameter("@url",_url)
				,new SqlParameter("@display",_display)
				,new SqlParameter("@ordernum",_ordernum)
				,new SqlParameter("@issystem",_issystem)

				};


			}
		}
		
		
	    public int ID
    	{
    	
    		get { return _id; }
    		set
    		{
    			_id = value; 
    			SetParam("@id", value);
    		}
    	}
    	
    	public int Code
    	{
    	
    		get { return _code; }
    		set
    		{
    			_code = value; 
    			SetParam("@code", value);
    		}
    	}
    	
    	public string MName
    	{
    	
    		get { return _mname; }
    		set
    		{
    			_mname = value; 
    			SetParam("@mname", value);
    		}
    	}
    	
    	public string MDesc
    	{
    	
    		get { return _mdesc; }
    		set
    		{
    			_mdesc = value; 
    			SetParam("@mdesc", value);
    		}
    	}
    	
    	public bool IsFolder
    	{
    	
    		get { return _isfolder; }
    		set
    		{
    			_isfolder = value; 
    			SetParam("@isfolder", value);
    		}
    	}
    	
    	public int PCode
    	{
    	
    		get { return _PCode; }
    		set
    		{
    			_PCode = value; 
    			SetParam("@PCode", value);
    		}
    	}
    	
    	public int MenuLevel
    	{
    	
    		get { return _menulevel; }
    		set
    		{
    			_menulevel = value; 
    			SetParam("@menulevel", value);
    		}
    	}
    	
    	public string Url
    	{
    	
    		get { return _url; }
    		set
    		{
    			_url = value; 
    			SetParam("@url", value);
    		}
    	}
    	
    	public bool Display
    	{
    	
    		get { return _display; }
    		set
    		{
    			_display = value; 
    			SetParam("@display", value);
    		}
    	}
    	
    	public int OrderNum
    	{
    	
    		get { return _ordernum; }
    		set
    		{
    			_ordernum = value; 
    			SetParam("@ordernum", value);
    		}
    	}
    	
    	public bool IsSystem
    	{
    	
    		get { return _issystem; }
    		set
    		{
    			_issystem = value; 
    			SetParam("@issystem", value);
    		}
    	}
    	

		/// <summary>
		/// Matches the exact name, case included, so the property setters must pass names spelled
		/// as they are in Params. The base GetParam, by contrast, ignores case.
		/// </summary>
		private void SetParam<T>(string par, T val)
		{
			if(_isinitial)
			foreach (SqlParameter item in Params)
			{
				if (item.ParameterName.Equals(par))
				{
					item.Value = val; break;
				}
			}
		}
	}
}
