using CYBEREX.Model;
using System.ComponentModel;
namespace CYBEREX.Model.Config
{
    /// <summary>
    /// CYBEREX_UsersInfoConfig 的配置类
    /// </summary>
    public class CYBEREX_UsersInfoConfig : BaseConfig
    {
        /// <summary>
        /// Table name used with the column-name constants below.
        /// </summary>
        public override string TableName
        {
            get
            {
                // Must equal the database table name exactly, since the column constants below are
                // only meaningful against this table.
                return "CYBEREX_UsersInfo";
            }
            
        }
        /// <summary>
        /// 初始化 CYBEREX_UsersInfoConfig 的新实例
        /// </summary>
        public CYBEREX_UsersInfoConfig()
        {
 
        }

        /// <summary>
        /// 表 CYBEREX_UsersInfo 的主键
        /// </summary>
        public static string ID = "ID";

        /// <summary>
        /// 工号(唯一)
        /// </summary>
        public static string UserID = "UserID";

        /// <summary>
        /// 姓名
        /// </summary>
        public static string RealName = "RealName";

        /// <summary>
        /// 密码
        /// </summary>
        public static string UPass = "UPass";

        /// <summary>
        /// 角色id
        /// </summary>
        public static string RoleID = "RoleID";

        /// <summary>
        /// 是否可以删除
        /// </summary>
        public static string CanBeDeleted = "CanBeDeleted";

        /// <summary>
        /// 所属部门id
        /// </summary>
        public static string DepartmentID = "DepartmentID";

        /// <summary>
        /// 创建日期
        /// </summary>
        public static string CreatTime = "CreatTime";

        /// <summary>
        /// 创建人
        /// </summary>
        public static string Creator = "Creator";

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public static string EditTime = "EditTime";
 
        /// <summary>
        /// 修改人
        /// </summary>
        public static string Editor = "Editor";

        /// <summary>
        /// 是否可用
        /// </summary>
        public static string Enabled = "Enabled";

        /// <summary>
        /// 最后登陆IP
        /// </summary>
        public static string LastLoginIP = "LastLoginIP";

        /// <summary>
        /// 最后登陆时间
        /// </summary>
        public static string LastLoginTime = "LastLoginTime";
 
        /// <summary>
        /// 是否锁定
        /// </summary>
        public static string IsLocked = "IsLocked";

    }

    /// <summary>
    /// 动作标示
    /// </summary>
    public enum ActionFlag
    {
        /// <summary>
        /// 查询
        /// </summary>
        [Description("查询")]
        Select = 1,

        /// <summary>
        /// 更新
        /// </summary>
        [Description("更新")]
        Update = 2
       
    }

}
