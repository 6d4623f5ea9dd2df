using System.Runtime.CompilerServices;

// The classification project is built through internal members (create, add classes and
// documents, train); the tests use them.
[assembly: InternalsVisibleTo("Tests")]
