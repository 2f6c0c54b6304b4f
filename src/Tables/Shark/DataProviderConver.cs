using System;

namespace Shark
{
    /// <summary>
    /// Reads every table of the client into its DataInstance store. Where the text comes from is
    /// the caller's: ClientInit asks readTable for "Tables/&lt;TableName&gt;.txt" (null for a
    /// table that has no file, which stays empty), then calls onFinish.
    /// </summary>
    public class DataProviderConver
    {
        public static DataProviderConver inst = new DataProviderConver();

        public void ClientInit(Func<string, string> readTable, Action onFinish)
        {
            foreach (Type type in typeof(DataProviderConver).Assembly.GetTypes())
            {
                Type baseType = type.BaseType;
                if (type.IsAbstract || baseType == null || !baseType.IsGenericType || baseType.GetGenericTypeDefinition() != typeof(TableRow<>))
                {
                    continue;
                }

                string text = readTable("Tables/" + type.Name + ".txt");
                if (text != null)
                {
                    IDataInstance table = (IDataInstance)typeof(DataInstance<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
                    table.Load(text);
                }
            }

            onFinish();
        }
    }
}
