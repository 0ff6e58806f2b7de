/*
 * Defines the plc_api symbol, which applies only to this file, silences several warnings for the
 * rest of it, and declares three delegate types: two take one int and return nothing, and one
 * takes a string list plus eight strings and returns an int.
 */
#define plc_api
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Speech.Synthesis;
using IBM.Data.DB2.Core;
using Microsoft.Win32;
using MySqlConnector;
using Microsoft.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;
using Npgsql;
using System.Data.Odbc;
using System.IO.Ports;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Net.Http;
using System.Security.Authentication;
using Microsoft.VisualBasic;
using System.Web;
using System.Numerics;
using System.Net.NetworkInformation;
using System.Runtime.Versioning;
using System.Management;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;
using System.Text.Json;
using System.Data.SqlTypes;
using System.Xml.XPath;
using System.Net.Mail;
using System.Linq.Expressions;
using System.Diagnostics.Tracing;

#pragma warning disable SYSLIB0014
#pragma warning disable CA2100
#pragma warning disable CS8625

/// <summary>
/// close_v and transaction_v have the same signature but are separate types, so an instance of one
/// cannot be assigned to the other without wrapping.
/// </summary>
internal delegate void close_v(int commit_ii);

/// <summary>
/// The list is passed by reference, so a target can add entries the caller then sees.
/// </summary>
internal delegate int sql_sql(List<string> s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si);

internal delegate void transaction_v(int commit_ii);
