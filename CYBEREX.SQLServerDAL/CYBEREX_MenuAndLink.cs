//------------------------------------------------------------------------------
// 文件名：CYBEREX_MenuAndLink.cs
//
// 描述： 数据库实体:菜单和连接的数据访问实现类
//-----------------------------------------------------------------------------

using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using CYBEREX.IDAL;
using CYBEREX.DBUtility;
using CYBEREX.Model.Config;
using CYBEREX.Model;
namespace CYBEREX.SQLServerDAL
{
     /// <summary>
     /// 数据库实体层(CYBEREX_MenuAndLink)
     /// 菜单和连接
     /// </summary>
    public class CYBEREX_MenuAndLink:DbBase,ISSSE_MenuAndLink
    {       
     
		#region IBLLBase<CYBEREX_MenuAndLink> 成员


        /// <summary>
        /// 表名
        /// </summary>
        protected override string TableName
        {
            get
            {
                // DbBase's paging helpers, RecordCount and IDR all use this name, so it must be
                // the table that the CYBEREX_MenuAndLink procedures below act on.
                return "CYBEREX_MenuAndLink";
            }
        }


        /// <summary>
        /// 是否存在该数据
        /// </summary>
		/// <param name="ID">主键，唯一表示</param>
		/// <returns></returns>
		public bool Exists(int ID)
		{
			int recordcount;
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			// Only a return value of exactly 1 counts as existing. Any other value, 0 or higher,
			// makes Exists return false.
			int retvalue=DbHelperSQL.RunProcedure("CYBEREX_MenuAndLink_Exists",parameters,out recordcount);
			if(retvalue==1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(CYBEREX.Model.CYBEREX_MenuAndLink model)
		{
			int recordcount;
			SqlParameter[] parameters = model.Params;
            parameters[0].Direction = ParameterDirection.Output;

            DbHelperSQL.RunProcedure("CYBEREX_MenuAndLink_ADD", parameters, out recordcount);
            return (int)parameters[0].Value;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(CYBEREX.Model.CYBEREX_MenuAndLink model)
		{
			int recordcount=0;
			SqlParameter[] parameters = model.Params;
			// Success depends only on the count RunProcedure reports through recordcount. A report
			// of 0 gives false.
			DbHelperSQL.RunProcedure("CYBEREX_MenuAndLink_Update",parameters,out recordcount);
			if(recordcount>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			int recordcount=0;
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			
			// As in Update, the result is true only when the reported count is above zero.
			DbHelperSQL.RunProcedure("CYBEREX_MenuAndLink_Delete",parameters,out recordcount);
			if(recordcount>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			StringBuilder idStr = new StringBuilder();
			// A null list is treated as empty. Each item is trimmed of spaces and single quotes,
			// and kept only if it parses as an int. For example, "1, '2',x,3" becomes "1,2,3".
			foreach (string item in (IDlist ?? "").Split(','))
			{
				int id;
				if (int.TryParse(item.Trim().Trim('\''), out id))
				{
					if (idStr.Length > 0)
					{
						idStr.Append(",");
					}
					idStr.Append(id);
				}
			}
			// When no item parses, the method returns false without touching the database.
			if (idStr.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CYBEREX_MenuAndLink ");
			// The IN list is rebuilt from parsed integers only, so the statement contains nothing
			// but the numbers and commas assembled above.
			strSql.Append(" where ID in ("+idStr.ToString() + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


        /// <summary>
        /// Returns null when the procedure gives no rows; otherwise it maps the first row of the
        /// first table. isinitial is only passed on to the model's constructor.
        /// </summary>
        public CYBEREX.Model.CYBEREX_MenuAndLink GetModel(int ID,bool isinitial)
		{
			

			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;


			CYBEREX.Model.CYBEREX_MenuAndLink model = new CYBEREX.Model.CYBEREX_MenuAndLink(isinitial);
			DataSet ds=DbHelperSQL.RunProcedure("CYBEREX_MenuAndLink_GetModel",parameters,"ds");
			if(ds.Tables[0].Rows.Count>0)
			{
				// DBNull turns into "" through ToString, so these empty checks keep int.Parse from
				// seeing null columns. Such fields keep the value the constructor gave them.
				// String columns like MName become "".
				if(ds.Tables[0].Rows[0]["ID"].ToString()!="")
				{
					model.ID=int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
				}
				model.MName=ds.Tables[0].Rows[0]["MName"].ToString();
				model.MDesc=ds.Tables[0].Rows[0]["MDesc"].ToString();
				if(ds.Tables[0].Rows[0]["PCode"].ToString()!="")
				{
					model.PCode=int.Parse(ds.Tables[0].Rows[0]["PCode"].ToString());
				}
				model.Url=ds.Tables[0].Rows[0]["Url"].ToString();
				if(ds.Tables[0].Rows[0]["Display"].ToString()!="")
				{
					// A bit column comes back as "True" or "False" through ToString, so both "1"
					// and "true" (in any case) mean true. For example, "False" or "0" set false,
					// and a null value leaves Display untouched.
					if((ds.Tables[0].Rows[0]["Display"].ToString()=="1")||(ds.Tables[0].Rows[0]["Display"].ToString().ToLower()=="true"))
					{
					model.Display=true;
					}
					else
					{
						model.Display=false;
					}
				}
				if(ds.Tables[0].Rows[0]["OrderNum"].ToString()!="")
				{
					model.OrderNum=int.Parse(ds.Tables[0].Rows[0]["OrderNum"].ToString());
				}

				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM CYBEREX_MenuAndLink ");
			// strWhere is appended as given after "where". A null strWhere throws at Trim, and an
			// empty or blank one returns every row.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		///  获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of 0 or less leaves out TOP, so all matching rows are returned. filedOrder is
			// always appended, so it has to be a valid order-by expression.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM CYBEREX_MenuAndLink ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

          


        /// <summary>
        /// 菜单和连接m中记录数
        /// </summary>
        /// <param name="condition">分页条件</param>
        /// <returns>菜单和连接表中记录数</returns>
        public int GetRecordCount(string condition)
        {
            // This delegates to DbBase.RecordCount, which fills in this class's TableName.
            return this.RecordCount(condition);
        }
  

        /// <summary>
        /// 菜单和连接单表分页
        /// </summary>
        /// <param name="orderby">排序标识</param>
        /// <param name="pagesize">每页要加载的记录数</param>
        /// <param name="page">当前页</param>
        /// <param name="minid">上一次传的最后一条记录</param>
        /// <param name="maxid">下一次传的最后一条记录</param>
        /// <param name="condition">筛选条件</param>
        /// <returns></returns>
        public DataTable GetDataByPageIndex(int orderby
         
           
            , string collist, int selecttype, int pagesize, int page, string minid, string maxid, string condition)
        {
            // The sort column is fixed to "id" with coltype 0, which the base method documents as
            // an int column. Only the remaining paging arguments come from the caller.
            return GetDataByPageIndex("id", 0, orderby, collist, selecttype, pagesize, page, minid, maxid, condition);
        }

      
		#endregion
    }
}
