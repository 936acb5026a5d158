// Lets the test project reach the internal slide-object classes of this assembly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RensaLio.Tests")]
