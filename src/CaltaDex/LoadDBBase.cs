/*
 * Loads a whole SQLite table into a protected DataTable for subclasses, and offers helpers to
 * delete a cached .db file and map integer flags to bools.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

namespace CaltaDex
{
    public class LoadDBBase : MonoBehaviour
    {
        /// <summary>
        /// Stays null until CreateDBFolder runs.
        /// </summary>
        protected DataTable dataTable;


        protected void CreateDBFolder(string foldername, string tablename)
        {
            string strDatabaseName = foldername + ".db";
            SqliteDatabase sqlDB = new SqliteDatabase(strDatabaseName, "data");
            // Embedded quotes are doubled and null becomes empty, so a"b yields "a""b" as one
            // identifier.
            string query = "select* from \"" + (tablename ?? string.Empty).Replace("\"", "\"\"") + "\"";
            dataTable = sqlDB.ExecuteQuery(query);
        }

        //删除原文件
        protected void DeleteFile(string foldername)
        {
            string deletestr = Application.temporaryCachePath + "/" + foldername + ".db";
            FileInfo file = new FileInfo(deletestr);

            if (file.Exists)
            {
                File.Delete(deletestr);
            }
        }

        //进行bool转换
        protected bool ConversionBool(int value)
        {
            // Only exactly 1 gives true; 0, 2 or -1 give false.
            if (value == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
