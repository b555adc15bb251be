/*
 * Holds one row of tag data in private fields. When constructed with true, it also mirrors each
 * field into a SqlParameter named after the lower-case column, so the Params array can go straight
 * to a command. Every property setter writes its field and then pushes the same value into the
 * matching parameter.
 */
using System;
using System.Data.SqlClient;
 
namespace CYBEREX.Model
{
[Serializable]
	public class CYBEREX_CtrTag
	{
	
	    private int _id;
    	private string _tcode;
    	private string _tname;
    	private string _tdesc;
    	private string _errinfo;
    	private int _menuid;


		private bool _isinitial = false;
		public SqlParameter[] Params = null;

		/// <summary>
		/// With false, the fields keep their CLR defaults (strings null, ints 0) and Params stays
		/// null, so the setters only change fields.
		/// </summary>
		public CYBEREX_CtrTag(bool IsInitial)
		{
			_isinitial = IsInitial;
			if(_isinitial)
			{
    	        _id=0;
    	    	_tcode=string.Empty;
    	    	_tname=string.Empty;
    	    	_tdesc=string.Empty;
    	    	_errinfo=string.Empty;
    	    	_menuid=0;
    	
				Params = new SqlParameter[] {
				new SqlParameter("@id",_id)
				,new SqlParameter("@tcode",_tcode)
				,new SqlParameter("@tname",_tname)
				,new SqlParameter("@tdesc",_tdesc)
				,new SqlParameter("@errinfo",_errinfo)
				,new SqlParameter("@menuid",_menuid)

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
    	
    	public string TCode
    	{
    	
    		get { return _tcode; }
    		set
    		{
    			_tcode = value; 
    			SetParam("@tcode", value);
    		}
    	}
    	
    	public string TName
    	{
    	
    		get { return _tname; }
    		set
    		{
    			_tname = value; 
    			SetParam("@tname", value);
    		}
    	}
    	
    	public string TDesc
    	{
    	
    		get { return _tdesc; }
    		set
    		{
    			_tdesc = value; 
    			SetParam("@tdesc", value);
    		}
    	}
    	
    	public string ErrInfo
    	{
    	
    		get { return _errinfo; }
    		set
    		{
    			_errinfo = value; 
    			SetParam("@errinfo", value);
    		}
    	}
    	
    	public int MenuID
    	{
    	
    		get { return _menuid; }
    		set
    		{
    			_menuid = value; 
    			SetParam("@menuid", value);
    		}
    	}
    	

		/// <summary>
		/// Compares names exactly, case included. A name with no entry is silently ignored, and
		/// nothing happens unless the constructor got true.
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
