// Stand-in for the central server's client API (AdminSession): the service names, and reading and
// changing the servers of a configuration database file (an XML file, see DataFolder.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace CentralServer
{
    public enum CSObjectTypes
    {
        Server
    }

    public enum RequestOperationType
    {
        Modify
    }

    /// <summary>
    /// Asks for objects by type and id; the id 0 asks for every object of the type.
    /// </summary>
    public class ObjectRequest
    {
        internal readonly List<Tuple<CSObjectTypes, int>> Items = new List<Tuple<CSObjectTypes, int>>();

        public void Add(CSObjectTypes type, int id)
        {
            Items.Add(Tuple.Create(type, id));
        }
    }

    public class ObjectResponse
    {
        internal readonly List<Server> Servers = new List<Server>();

        /// <summary>The objects of the type (Server, the only one).</summary>
        public IEnumerable<T> GetCsObjects<T>(CSObjectTypes type)
        {
            return Servers.Cast<T>();
        }
    }

    /// <summary>Replaces the server of the same id (the only operation is Modify).</summary>
    public class UpdateRequestObject
    {
        public UpdateRequestObject(RequestOperationType operation, Server server)
        {
            Server = server;
        }

        public Server Server { get; }
    }

    public class UpdateRequest
    {
        public List<UpdateRequestObject> UpdateRequestObjects { get; } = new List<UpdateRequestObject>();
    }

    public class UpdateResult
    {
        public int ErrorCode { get; set; }
    }

    public static class AdminSession
    {
        public static string GetServerServiceName()
        {
            return "VMSServer";
        }

        public static string GetWatchdogServiceName()
        {
            return "VMSWatchdog";
        }

        public static ObjectResponse GetObjectsFromFile(string path, ObjectRequest request)
        {
            var database = DataFolder.Load<ConfigurationDatabase>(path);
            var response = new ObjectResponse();
            foreach (var item in request.Items)
            {
                response.Servers.AddRange(database.Servers.Where(x => item.Item2 == 0 || x.Id == item.Item2));
            }

            return response;
        }

        /// <summary>
        /// Applies the requests to the database file; one result per request object.
        /// </summary>
        public static List<UpdateResult> UpdateObjectsInFile(string path, List<UpdateRequest> requests)
        {
            var database = DataFolder.Load<ConfigurationDatabase>(path);
            var results = new List<UpdateResult>();
            foreach (var item in requests.SelectMany(x => x.UpdateRequestObjects))
            {
                var index = database.Servers.FindIndex(x => x.Id == item.Server.Id);
                if (index < 0)
                {
                    results.Add(new UpdateResult { ErrorCode = (int)ErrorCodes.ErrorCodes_ObjectNotFound });
                    continue;
                }

                database.Servers[index] = item.Server;
                results.Add(new UpdateResult { ErrorCode = (int)ErrorCodes.ErrorCodes_Success });
            }

            DataFolder.Save(path, database);
            return results;
        }
    }
}
