using System.Reflection;

[assembly: AssemblyTitle("FTP Library")]
[assembly: AssemblyVersion("2.0.0.0")]
