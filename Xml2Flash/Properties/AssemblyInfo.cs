using System.Runtime.CompilerServices;

// AnimationMML is internal: the tests check its effects directly
[assembly: InternalsVisibleTo("RensaLio.Tests")]
