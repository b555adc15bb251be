/*
 * Carries seven column values for a menu entry with its url. When constructed with true, it also
 * holds a Params array with one SqlParameter per column, and each property setter writes its field
 * and then copies the value into the matching parameter. It does not derive from BaseModel, so it
 * has no table name, no indexer and no name lookup beyond SetParam.
 */
using System;
using System.Data.SqlClient;
 
namespace CYBEREX.Model
{
[Serializable]
	public class CYBEREX_MenuAndLink
	{
	
	    private int _id;
    	private string _mname;
    	private string _mdesc;
    	private int _PCode;
    	private string _url;
    	private bool _display;
    	private int _ordernum;


		private bool _isinitial = false;
		public SqlParameter[] Params = null;

		/// <summary>
		/// Display starts as true only on this path. With false, all fields keep their CLR defaults
		/// and Params stays null.
		/// </summary>
		public CYBEREX_MenuAndLink(bool IsInitial)
		{
			_isinitial = IsInitial;
			if(_isinitial)
			{
    	        _id=0;
    	    	_mname=string.Empty;
    	    	_mdesc=string.Empty;
    	    	_PCode=0;
    	    	_url=string.Empty;
    	    	_display=true;
    	    	_ordernum=0;
    	
				Params = new SqlParameter[] {
				new SqlParameter("@id",_id)
				,new SqlParameter("@mname",_mname)
				,new SqlParameter("@mdesc",_mdesc)
				,new SqlParameter("@PCode",_PCode)
				,new SqlParameter("@url",_url)
				,new SqlParameter("@display",_display)
				,new SqlParameter("@ordernum",_ordernum)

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
    	
    	public int PCode
    	{
    	
    		get { return _PCode; }
    		set
    		{
    			_PCode = value; 
    			SetParam("@PCode", value);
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
