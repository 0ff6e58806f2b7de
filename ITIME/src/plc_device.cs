using System.IO.Ports;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using static System.Runtime.InteropServices.JavaScript.JSType;
using IBM.Data.DB2.Core;

#pragma warning disable SYSLIB0014
#pragma warning disable SYSLIB1045
#pragma warning disable SYSLIB1051
#pragma warning disable CA2100
#pragma warning disable CS8632
#pragma warning disable CS8625
#pragma warning disable CS8600
#pragma warning disable CS8603
#pragma warning disable CS8601
#pragma warning disable CS0162
