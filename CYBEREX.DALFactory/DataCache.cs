/*
 * Thin wrapper over the process-wide ASP.NET HttpRuntime cache, which DataAccess uses to keep
 * created objects.
 */
using System.Web;

namespace CYBEREX.DALFactory
{
    /// <summary>
    ///缓存管理
    /// </summary>
    public class DataCache
    {
        /// <summary>
        /// 获取数据缓存
        /// </summary>
        public static object GetCache(string CacheKey)
        {
            return HttpRuntime.Cache[CacheKey];
       }

        /// <summary>
        /// 设置数据缓存
        /// </summary>
        public static void SetCache(string CacheKey, object objObject)
        {
            // Insert replaces any entry under the same key and sets no expiration.
            HttpRuntime.Cache.Insert(CacheKey, objObject);
         }     
    }
}
