/*
 * Serves as the base for data-access classes: each subclass supplies only TableName and inherits
 * helpers that page, count and read rows of that table. The three paging methods and RecordCount
 * build parameter arrays through CreateParam, put TableName in first, and pass them to the stored
 * procedures sp_page, sp_page_Multi_table and sp_page_count. IDR instead composes a select
 * statement from the caller's field, where and order text. GetModel<M, MConfig> runs the SQL held
 * by a config object and copies the first row into a model by column name. The class keeps no
 * state of its own beyond what TableName returns.
 */
using CYBEREX.DBUtility;
using CYBEREX.Model;
using CYBEREX.Model.Config;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace CYBEREX.SQLServerDAL
{
    /* ==============================================================================
    * 功能描述：数据库DAL基类：被所有的DAL实现类继承
    * ==============================================================================*/

    public abstract class DbBase
    {
       
      
        /// <summary>
        /// Each subclass returns its table here, and every helper below reads it on each call. The
        /// paging procedures and sp_page_count receive it as a VarChar parameter of size 50.
        /// </summary>
        protected abstract string TableName { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DbBase()
        {

        }
        /// <summary>
        /// 分页方法
        /// </summary>
        /// <param name="col">完整字段值:id(如果排序字段类型是自动增长字段一定要去掉原始的定义 order by [col] desc，使用col全称)</param>
        /// <param name="coltype">排序字段的类型 0:int 1:其他</param>
        /// <param name="orderby">orderby值 0倒排 1正排</param>
        /// <param name="collist">检索字段列表</param>
        /// <param name="pagesize">每页的记录数</param>
        /// <param name="page">页数</param>
        /// <param name="minid">上一页最小的id值 (int 0)</param>
        /// <param name="maxid">下一页最大的id值（int 9999）</param>
        /// <returns></returns>
        public DataTable GetDataByPageIndex(string col, int coltype, int orderby, string collist, int selecttype, int pagesize, int page, string minid, string maxid, string condition)
        {
            // The names and order of these parameters have to match what sp_page declares. minid
            // and maxid are sent as strings, so they can hold int key values (coltype 0) or keys
            // of another type (coltype 1).
            SqlParameter[] parameters =
            {
				CreateParam("@tb", SqlDbType.VarChar, 50, TableName),
				CreateParam("@col", SqlDbType.VarChar, 50, col),
				CreateParam("@coltype",SqlDbType.Int,4,coltype),
				CreateParam("@orderby",SqlDbType.Int,4,orderby),
                CreateParam("@collist", SqlDbType.VarChar, 800, collist),
				CreateParam("@selecttype",SqlDbType.Int,4,selecttype),
                CreateParam("@pagesize",SqlDbType.Int,4,pagesize),
				CreateParam("@page",SqlDbType.Int,4,page),
                CreateParam("@minid",SqlDbType.VarChar,50,minid),
				CreateParam("@maxid",SqlDbType.VarChar,50,maxid),
				CreateParam("@condition",SqlDbType.VarChar,800,condition)
			};
            // The procedure's rows come back in a DataSet whose table is named "pagetb", and only
            // the first table is returned.
            return DbHelperSQL.RunProcedure("sp_page", parameters, "pagetb").Tables[0];
        }

        /// <summary>
        /// 分页方法：返回IDataReader
        /// </summary>
        /// <param name="col">完整字段值:id(如果排序字段类型是自动增长字段一定要去掉原始的定义 order by [col] desc，使用col全称)</param>
        /// <param name="coltype">排序字段的类型 0:int 1:其他</param>
        /// <param name="orderby">orderby值 0倒排 1正排</param>
        /// <param name="collist">检索字段列表</param>
        /// <param name="pagesize">每页的记录数</param>
        /// <param name="page">页数</param>
        /// <param name="minid">上一页最小的id值 (int 0)</param>
        /// <param name="maxid">下一页最大的id值（int 9999）</param>
        /// <returns></returns>
        public IDataReader GetIdrDataByPageIndex(string col, int coltype, int orderby, string collist, int selecttype, int pagesize, int page, string minid, string maxid, string condition)
        {
            // This builds the same parameters as the DataTable overload above, but hands back a
            // live reader instead of a filled table. The caller owns that reader and should
            // dispose it, as GetModel below does with its own reader.
            SqlParameter[] parameters =
            {
				CreateParam("@tb", SqlDbType.VarChar, 50, TableName),
				CreateParam("@col", SqlDbType.VarChar, 50, col),
				CreateParam("@coltype",SqlDbType.Int,4,coltype),
				CreateParam("@orderby",SqlDbType.Int,4,orderby),
                CreateParam("@collist", SqlDbType.VarChar, 800, collist),
				CreateParam("@selecttype",SqlDbType.Int,4,selecttype),
                CreateParam("@pagesize",SqlDbType.Int,4,pagesize),
				CreateParam("@page",SqlDbType.Int,4,page),
                CreateParam("@minid",SqlDbType.VarChar,50,minid),
				CreateParam("@maxid",SqlDbType.VarChar,50,maxid),
				CreateParam("@condition",SqlDbType.VarChar,800,condition)
			};
            return DbHelperSQL.RunProcedure("sp_page", parameters);
        }


        /// <summary>
        /// 扩展分页方法(用于多表查询的情况)：
        /// </summary>
        /// <param name="col">完整字段值:id(如果排序字段类型是自动增长字段一定要去掉原始的定义 order by [col] desc，使用col全称)</param>
        /// <param name="coltype">排序字段的类型 0:int 1:其他</param>
        /// <param name="orderby">orderby值 0倒排 1正排</param>
        /// <param name="collist">检索字段列表</param>
        /// <param name="pagesize">每页的记录数</param>
        /// <param name="page">页数</param>
        /// <param name="minid">上一页最小的id值 (int 0)</param>
        /// <param name="maxid">下一页最大的id值（int 9999）</param>
        /// <returns></returns>
        public DataTable GetDataByPageIndex(string col, int coltype, int orderby, string collist, int selecttype, int pagesize, int page, string minid, string maxid, string condition, string OtherTableCollist, string OtherTableAndCondition)
        {
            // This overload adds @OtherTableCollist and @OtherTableAndCondition, so the caller can
            // give the extra column list and join condition for a query over more than one table.
            // It calls sp_page_Multi_table instead of sp_page.
            SqlParameter[] parameters =
            {
				CreateParam("@tb", SqlDbType.VarChar, 50, TableName),
				CreateParam("@col", SqlDbType.VarChar, 50, col),
				CreateParam("@coltype",SqlDbType.Int,4,coltype),
				CreateParam("@orderby",SqlDbType.Int,4,orderby),
                CreateParam("@collist", SqlDbType.VarChar, 800, collist),
				CreateParam("@selecttype",SqlDbType.Int,4,selecttype),
                CreateParam("@pagesize",SqlDbType.Int,4,pagesize),
				CreateParam("@page",SqlDbType.Int,4,page),
                CreateParam("@minid",SqlDbType.VarChar,50,minid),
				CreateParam("@maxid",SqlDbType.VarChar,50,maxid),
                CreateParam("@condition",SqlDbType.VarChar,800,condition),
                CreateParam("@OtherTableCollist",SqlDbType.VarChar,800,OtherTableCollist),
				CreateParam("@OtherTableAndCondition",SqlDbType.VarChar,800,OtherTableAndCondition)
			};
            return DbHelperSQL.RunProcedure("sp_page_Multi_table", parameters, "pagetb").Tables[0];
        }



        /// <summary>
        /// 获取分页表记录数
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public int RecordCount(string condition)
        {
            // Only TableName and the caller's condition go to sp_page_count. The count is not read
            // from a result set; the method returns whatever RunProcedure reports through its out
            // argument.
            int Counts;
            SqlParameter[] parameters =
            {
				CreateParam("@tablename", SqlDbType.VarChar,50,TableName),
				CreateParam("@condition", SqlDbType.VarChar, 800,condition)
			};
            DbHelperSQL.RunProcedure("sp_page_count", parameters, out Counts);
            return Counts;

        }





        /// <summary>
        /// 创建参数的方法
        /// </summary>
        /// <param name="ParName">参数名称</param>
        /// <param name="dbtype">参数类型</param>
        /// <param name="size">长度</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public SqlParameter CreateParam(string ParName, SqlDbType dbtype, int size, object value)
        {
            // The parameter is created as an input parameter with the given type and size. The
            // value is assigned exactly as passed, with no conversion.
            SqlParameter param = new SqlParameter(ParName, dbtype, size);
            param.Value = value;
            return param;
        }




        /* 数据快速访问的方法：开始*/

        /// <summary>
        /// 获取当前表的IDataReader分装了数据库快速访问返回值
        /// </summary>
        /// <param name="FieldStr">是 field1,field2...."*"</param>
        /// <param name="WhereStr">是 Where查询条件 可以为空</param>
        /// <param name="OrderBy"> 是 需要排序的字段</param>
        /// <returns></returns>
        public IDataReader IDR(string FieldStr, string WhereStr, string OrderBy)
        {

            // The checks run in this order. An empty table name throws before any SQL is built. A
            // null or empty field list becomes "*". A where clause made only of whitespace is
            // skipped. An empty OrderBy is skipped, but one made only of spaces is not, because it
            // is checked with IsNullOrEmpty. For example, IDR("ID,MName", "PCode=0", "OrderNum")
            // on CYBEREX_MenuAndLink gives "select ID,MName from CYBEREX_MenuAndLink where PCode=0
            // order by OrderNum".
            if (string.IsNullOrEmpty(TableName))
            {
                throw new Exception("请输入一个有效的表名。");
            }
            if (string.IsNullOrEmpty(FieldStr))
            {
                FieldStr = "*";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select " + FieldStr + " from " + TableName);
            if (!string.IsNullOrWhiteSpace(WhereStr))
            {
                strSql.Append(" where " + WhereStr);

            }
            if (!string.IsNullOrEmpty(OrderBy))
            {
                strSql.Append(" order by " + OrderBy );
            }
            return DbHelperSQL.ExecuteReader(strSql.ToString());
        }


        /// <summary>
        ///  将获取的配置信息封装配置对象
        /// </summary>
        /// <typeparam name="M"></typeparam>
        /// <typeparam name="MConfig"></typeparam>
        /// <param name="model"></param>
        /// <param name="mconfig"></param>
        /// <returns></returns>
        public M GetModel<M, MConfig>(M model, MConfig mconfig)
            where M : BaseModel
            where MConfig : BaseConfig
        {
            // The reader is disposed when the using block ends. Only the first row is read, and
            // any further rows are ignored.
            using (IDataReader reader = DbHelperSQL.ExecuteReader(mconfig.Sql))
            {
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Null columns are skipped, so the model keeps whatever value it already
                        // had for them. Every other column is assigned through the model's string
                        // indexer under the column's own name.
                        if (!reader.IsDBNull(i)) model[reader.GetName(i)] = reader.GetValue(i);
                    }
                }
            }
            // The same model instance that was passed in is returned. If the query yields no row,
            // it comes back unchanged.
            return model;
        }

        /* 数据快速访问的方法：结束*/



    }
}
