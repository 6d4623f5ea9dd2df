/*
 * Holds an error as a message string paired with an integer code.
 */
namespace DormeTra.RendaVan.JobDesign
{
    public class ExecutionError
    {
        public string ErrorString { get; set; }
        public int Error { get; set; }
    }

}
