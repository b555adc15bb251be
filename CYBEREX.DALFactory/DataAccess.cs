/*
 * Hands out data-access objects for users, roles, menus, departments, control tags and system
 * management as IDAL interfaces, so callers never name the SQL Server classes. Each Create method
 * either constructs the matching SQLServerDAL class directly or, when isReflection is true, builds
 * a type name from the DAL app setting and asks CreateObject for it. CreateObject keeps each
 * created instance in DataCache under its type name, so on that path every caller after the first
 * shares one object. With isReflection fixed at false, each call returns a fresh instance.
 */
using System.Reflection;
using System.Configuration;
namespace CYBEREX.DALFactory
{
    /// <summary>
    ///  抽象工厂模式 ： 用于创建数据访问类的实例
    /// </summary>
    public class DataAccess
    {

        //从Web.Config 中读取存储的程序集的信息
        private static readonly string AssemblyPath = ConfigurationManager.AppSettings["DAL"];
        //默认不使用反射方式，直接创建数据层的实例
        private static readonly bool isReflection = false;
#region CYBEREX

    #region 用户表操作
        ///<summary>
        /// 创建对象
        ///</summary>
        public static CYBEREX.IDAL.ISSSE_UsersInfo CreateCYBEREX_UsersInfo()
        {
            // 是否使用反射方式获取对象
            if(!isReflection)
            {
              // Direct path: a new object per call, nothing cached and no configuration read.
              return new SQLServerDAL.CYBEREX_UsersInfo();
            }
            else
            {
                // The type name is the DAL setting plus the class name, e.g. a setting of A gives
                // A.CYBEREX_UsersInfo, so the class must sit in a namespace spelled like the
                // assembly name.
                string ClassNamespace = AssemblyPath + ".CYBEREX_UsersInfo";
                // A null from CreateObject passes through this cast as null, while an object of
                // another type throws InvalidCastException here.
                return (CYBEREX.IDAL.ISSSE_UsersInfo)CreateObject(AssemblyPath,ClassNamespace);
            }
        }
    #endregion

    #region 控件标识与部门关系表操作
        ///<summary>
        /// 创建对象
        ///</summary>
        public static CYBEREX.IDAL.ISSSE_CtrTag_Role CreateCYBEREX_CtrTag_Role()
        {
            // 是否使用反射方式获取对象
            if(!isReflection)
            {
              return new SQLServerDAL.CYBEREX_CtrTag_Role();
            }
            else
            {
                // Same naming rule as the users factory, giving the setting followed by
                // .CYBEREX_CtrTag_Role.
                string ClassNamespace = AssemblyPath + ".CYBEREX_CtrTag_Role";
                return (CYBEREX.IDAL.ISSSE_CtrTag_Role)CreateObject(AssemblyPath,ClassNamespace);
            }
        }
    #endregion

    #region 部门表操作
        ///<summary>
        /// 创建对象
        ///</summary>
        public static CYBEREX.IDAL.ISSSE_Role CreateCYBEREX_Role()
        {
            // 是否使用反射方式获取对象
            if(!isReflection)
            {
              return new SQLServerDAL.CYBEREX_Role();
            }
            else
            {
                string ClassNamespace = AssemblyPath + ".CYBEREX_Role";
                return (CYBEREX.IDAL.ISSSE_Role)CreateObject(AssemblyPath,ClassNamespace);
            }
        }
    #endregion

    #region CYBEREX_MenuAndLink

        ///<summary>
        /// 创建对象
        ///</summary>
        public static CYBEREX.IDAL.ISSSE_MenuAndLink CreateCYBEREX_MenuAndLink()
        {
            // 是否使用反射方式获取对象
            if(!isReflection)
            {
              return new SQLServerDAL.CYBEREX_MenuAndLink();
            }
            else
            {
                string ClassNamespace = AssemblyPath + ".CYBEREX_MenuAndLink";
                return (CYBEREX.IDAL.ISSSE_MenuAndLink)CreateObject(AssemblyPath,ClassNamespace);
            }
        }
#endregion

#region  CYBEREX_CtrTag
        ///<summary>
        /// 创建对象
        ///</summary>
        public static CYBEREX.IDAL.ISSSE_CtrTag CreateCYBEREX_CtrTag()
        {
            // 是否使用反射方式获取对象
            if(!isReflection)
            {
              return new SQLServerDAL.CYBEREX_CtrTag();
            }
            else
            {
                string ClassNamespace = AssemblyPath + ".CYBEREX_CtrTag";
                return (CYBEREX.IDAL.ISSSE_CtrTag)CreateObject(AssemblyPath,ClassNamespace);
            }
        }
        #endregion

#endregion
        /// <summary>
        /// 此方法执行不使用缓存的程序集加载
        /// </summary>
        /// <param name="AssemblyPath">程序集</param>
        /// <param name="classFullName">类名</param>
        private static object CreateObjectNoCache(string AssemblyPath,string classFullName)
          {
            try
            {
                // Loads the assembly by name and builds the type through its parameterless
                // constructor; CreateInstance gives null when the type is not found.
                return Assembly.Load(AssemblyPath).CreateInstance(classFullName);
            }
            catch
            {
                // Any load or construction failure turns into null with no error kept, and each
                // call loads and constructs again.
                return null;
            }
          }  

        /// <summary>
        /// Looks the object up in DataCache by its full type name and only loads and constructs it
        /// on a miss, so one instance per type name is shared by all callers until the cache drops
        /// it.
        /// </summary>
        private static object CreateObject(string AssemblyPath, string classFullName)
        {
            object objType = DataCache.GetCache(classFullName);
            if (objType == null)
            {
                // On failure nothing is cached and null is returned, so the next call tries the
                // load again.
                try
                {
                    objType = Assembly.Load(AssemblyPath).CreateInstance(classFullName);
                    // Keys are bare type names in the process-wide HttpRuntime cache, so any other
                    // code using the same string as a key reads or replaces this entry.
                    DataCache.SetCache(classFullName, objType);// 写入缓存
                }
                catch
                { }
            }
            return objType;
        }

      #region SysManage
          /// <summary>
        /// 创建对象
        /// </summary>
        public static CYBEREX.IDAL.ISysManage CreateSysManage()
        {
          // Unlike the factories above, the name is built before the branch, so it is computed on
          // both paths but read only on the reflection path.
          string ClassNamespace=AssemblyPath+".SysManage";
            // 是否使用反射方式获取对象
          if(!isReflection)
          {
            return new SQLServerDAL.SysManage();
          }
          else
          {
            return (CYBEREX.IDAL.ISysManage)CreateObject(AssemblyPath,ClassNamespace);
          }
        }
        #endregion
        
      #region Department
          /// <summary>
        /// 创建对象
        /// </summary>
        public static CYBEREX.IDAL.ISSSE_Department CreateCYBEREX_Department()
        {
          string ClassNamespace=AssemblyPath+".CYBEREX_Department";
            // 是否使用反射方式获取对象
          if(!isReflection)
          {
            return new SQLServerDAL.CYBEREX_Department();
          }
          else
          {
            return (CYBEREX.IDAL.ISSSE_Department)CreateObject(AssemblyPath,ClassNamespace);
          }
        }
        #endregion
        
      #region Menu
          /// <summary>
        /// 创建对象
        /// </summary>
        public static CYBEREX.IDAL.ISSSE_Menu CreateCYBEREX_Menu()
        {
          string ClassNamespace=AssemblyPath+".CYBEREX_Menu";
            // 是否使用反射方式获取对象
          if(!isReflection)
          {
            return new SQLServerDAL.CYBEREX_Menu();
          }
          else
          {
            return (CYBEREX.IDAL.ISSSE_Menu)CreateObject(AssemblyPath,ClassNamespace);
          }
        }
        #endregion
        
    }
}
