using System.Runtime.CompilerServices;

// The toolboxes (020) use the wrapper's global-namespace CEventClass and CActivationContext and
// RendaVanClass.RendaVanInterface.
[assembly: InternalsVisibleTo("DormeTra.ToolBoxes")]
// The tests drive a job item through its native vtable (JobItemMarshaler, DelegateJobItemMarshaler).
[assembly: InternalsVisibleTo("Tests")]
