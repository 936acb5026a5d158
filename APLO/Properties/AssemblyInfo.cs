using System.Runtime.CompilerServices;

// The Lite program, Send to rensaLio Lite and the add-in use APLO's internal classes and resources.
[assembly: InternalsVisibleTo("aPLite")]
[assembly: InternalsVisibleTo("SendToaPLite")]
[assembly: InternalsVisibleTo("rensaLio")]
[assembly: InternalsVisibleTo("RensaLio.Tests")]
