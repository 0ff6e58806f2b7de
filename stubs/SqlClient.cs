// A stand-in for Microsoft.Data.SqlClient, because that package cannot be restored for net48 (its SNI package is not served):
// its names point at net48's own System.Data.SqlClient; the empty namespace lets `using Microsoft.Data.SqlClient;` resolve.
global using SqlConnection = System.Data.SqlClient.SqlConnection;
global using SqlException = System.Data.SqlClient.SqlException;

namespace Microsoft.Data.SqlClient { }
