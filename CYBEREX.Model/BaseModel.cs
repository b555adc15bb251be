/*
 * Base for entities tied to one table. Each subclass names its table and takes column values
 * through a write-only string indexer. When a subclass is built with initialisation on, it fills
 * the shared Params array, and GetParam and GetParams look up its entries. ToString uses
 * reflection to render every readable, non-null public property.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace CYBEREX.Model
{
    [Serializable]
    public abstract class BaseModel
    {
        public abstract string TableName { get; }

        public abstract object this[string field] { set; }

 
        /// <summary>
        /// Subclass constructors set this. While it is false, Params is never built and GetParam
        /// returns null for every name.
        /// </summary>
        protected bool _isinitial = false;
        public SqlParameter[] Params = null;

        public override string ToString()
        {
            return ModelToString(this);
        }

        public virtual bool Equals()
        {
            return true;
        }

        public virtual object Clone()
        {
            return new object();
        }

        private static string ModelToString(object model)
        {
            StringBuilder str = new StringBuilder();
            if (model == null) return str.ToString();
            System.Reflection.PropertyInfo[] properties = model.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo item in properties)
            {
                // Skips write-only properties such as subclass indexers, because calling GetValue
                // on them without index arguments would throw.
                if (!item.CanRead) continue;
                object oValue = item.GetValue(model, null);
                if (oValue != null)
                {
                    str.AppendFormat("{0}【{1}】；",item.Name,oValue);
                }
            }
            return str.ToString();
        }

        public IDataParameter GetParam(string par)
        {
            IDataParameter param = null;
            if(_isinitial)
            foreach (SqlParameter item in Params)
            {
                if (item.ParameterName.ToLower().Equals(par.ToLower()))
                {
                    param = item;break;
                }
            }
            return param;
        }

        public IDataParameter[] GetParams(params string[] parameterNameArr)
        {
            IList<IDataParameter> sqlParAll = new List<IDataParameter>();
            foreach (string item in parameterNameArr)
            {
                IDataParameter param = GetParam(item);
                if (param != null) sqlParAll.Add(param);
            }
            IDataParameter[] parArr = new IDataParameter[sqlParAll.Count];
            for (int i = 0; i < parArr.Length; i++)
            {
                parArr[i] = sqlParAll[i];
            }
            return parArr;
        }
    }
}
