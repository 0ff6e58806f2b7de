using System.Security.Cryptography;
using System.Security.Policy;
using System.Web;
using System.Numerics;
