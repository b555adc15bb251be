/*
 * Builds select or update SQL text for the table that a subclass names. The text comes from the
 * field list set by InitalFields, the Action flag and the sqlWhere string, which is appended as
 * given. Callers set Action and sqlWhere and then read Sql, which is rebuilt on every read.
 */
using System;
using System.Linq;
using System.Text;

namespace CYBEREX.Model.Config
{
    public abstract class BaseConfig
    {
        protected string[] arr_Fields;
        public string[] Arr_Fields
        {
            get { return arr_Fields; }
        }

        public abstract string TableName { get;}
        /// <summary>
        /// Keeps the array as given, in order. Passing no fields makes selects use * and makes
        /// updates throw.
        /// </summary>
        public void InitalFields(params string[] fields)
        {
            arr_Fields = fields;
        }

        /// <summary>
        /// Example: fields ID and MName with sqlWhere "ID=3" give "select ID,MName from
        /// CYBEREX_Menu where  ID=3".
        /// </summary>
        public string Sql
        {
            get
            {
                StringBuilder strSql = new StringBuilder();
                if (Action == ActionFlag.Select)
                {
                    if (arr_Fields == null || arr_Fields.Length == 0)
                    {
                        strSql.Append("select * from " + TableName);
                    }
                    else
                    {
                        strSql.Append("select ");

                        for (int i = 0; i < arr_Fields.Length; i++)
                        {
                            if (i > 0) strSql.Append(",");
                            strSql.Append(arr_Fields[i]);
                        }
                        strSql.Append(" from " + TableName);
                    }
                    if (sqlWhere != "")
                    {
                        strSql.Append(" where  " + sqlWhere);
                    }
                }

                // Each field becomes Field=@field with a lower-cased parameter name. Fields MName
                // and Url with sqlWhere "ID=@id" give "update CYBEREX_Menu set
                // MName=@mname,Url=@url where ID=@id".
                if (Action == ActionFlag.Update)
                {
                    if (arr_Fields == null || 0 == arr_Fields.Length)
                    {
                        throw new Exception("请指明要修改的字段。");
                    }
                    strSql.Append("update " + TableName + " set ");
                    for (int i = 0; i < arr_Fields.Length; i++)
                    {
                        if (i > 0) strSql.Append(",");
                        strSql.Append(arr_Fields[i] + "=@" + arr_Fields[i].ToLower());

                    }


                    // An empty condition throws rather than producing an update of every row.
                    if (sqlWhere == "")
                    {
                        strSql.Append(" where id=0");
                        throw new Exception("更新时一定要条件！");
                    }
                    strSql.Append(" where " + sqlWhere);
                }


                // Any Action other than Select or Update gives an empty string.
                return strSql.ToString();
            }
        }


        public ActionFlag Action = ActionFlag.Select;
        public string sqlWhere = string.Empty;

    }
}
