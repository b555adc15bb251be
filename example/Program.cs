// The library's example: adds the menu links named on its command line through the data-access
// factory, prints their list, count and first page, then deletes them.
using System;
using System.Collections.Generic;
using System.Data;
using CYBEREX.DALFactory;
using CYBEREX.IDAL;

namespace Example
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: mono example/bin/Debug/net48/Example.exe NAME [NAME ...]");
                Console.WriteLine("adds a menu link for each NAME to the database of App.config's ConnectionString, lists, counts and pages them, then deletes them");
                return 1;
            }
            ISSSE_MenuAndLink links = DataAccess.CreateCYBEREX_MenuAndLink();
            var ids = new List<int>();
            foreach (string name in args)
            {
                // Add's int result is kept as the new row's ID, and the condition and delete list
                // below are built from these IDs, so only the rows added here are listed and
                // removed.
                ids.Add(links.Add(new CYBEREX.Model.CYBEREX_MenuAndLink(true) { MName = name, Url = "/" + name }));
            }
            // With IDs 5 and 6 this gives "ID in (5,6)", so GetList, both counts and the page call
            // see only those rows.
            string condition = "ID in (" + string.Join(",", ids) + ")";

            Console.WriteLine("list:");
            Print(links.GetList(condition).Tables[0]);
            Console.WriteLine("count: " + links.GetRecordCount(condition));
            Console.WriteLine("page 1 of two rows:");
            // The arguments in order are orderby 1, columns ID,MName,Url, selecttype 0, page size
            // 2, page 1, minid "0", maxid "9999", then the condition.
            Print(links.GetDataByPageIndex(1, "ID,MName,Url", 0, 2, 1, "0", "9999", condition));
            Console.WriteLine("deleted: " + links.DeleteList(string.Join(",", ids)));
            Console.WriteLine("count: " + links.GetRecordCount(condition));
            return 0;
        }

        static void Print(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                // Each row needs ID, MName and Url columns, or the indexer throws; the page call
                // names exactly these columns.
                Console.WriteLine("  " + row["ID"] + " " + row["MName"] + " " + row["Url"]);
            }
        }
    }
}
