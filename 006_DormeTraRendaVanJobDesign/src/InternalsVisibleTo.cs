using System.Runtime.CompilerServices;

// The built-in job items (010) override JobItem's internal members and are containers of job items.
[assembly: InternalsVisibleTo("DormeTra.RendaVan.JobDesign.BuiltIn")]
