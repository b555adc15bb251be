/*
 * Role record with an id, a name and a description. Constructing it with true also builds a
 * three-entry Params array that the property setters keep equal to the fields. With false, only
 * the fields change.
 */
using System;
using System.Data.SqlClient;
 
namespace CYBEREX.Model
{
[Serializable]
	public class CYBEREX_Role
	{
	
	    private int _id;
    	private string _rolename;
    	private string _roledesc;


		private bool _isinitial = false;
		public SqlParameter[] Params = null;

		public CYBEREX_Role(bool IsInitial)
		{
			_isinitial = IsInitial;
			if(_isinitial)
			{
    	        _id=0;
    	    	_rolename=string.Empty;
    	    	_roledesc=string.Empty;
    	
				Params = new SqlParameter[] {
				new SqlParameter("@id",_id)
				,new SqlParameter("@rolename",_rolename)
				,new SqlParameter("@roledesc",_roledesc)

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
    	
    	public string RoleName
    	{
    	
    		get { return _rolename; }
    		set
    		{
    			_rolename = value; 
    			SetParam("@rolename", value);
    		}
    	}
    	
    	public string RoleDesc
    	{
    	
    		get { return _roledesc; }
    		set
    		{
    			_roledesc = value; 
    			SetParam("@roledesc", value);
    		}
    	}
    	

		/// <summary>
		/// Finds the parameter by its exact name and stops at the first match. It does nothing when
		/// Params was never built.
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
