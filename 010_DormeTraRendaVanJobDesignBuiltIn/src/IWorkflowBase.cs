namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal interface IWorkflowBase
    {
        // Provide a property to get parent job.
        Job ParentJob
        {
            get;
        }

        /// <summary>
        /// Each workflow step reports one WORKFLOWTYPE flag, so steps can be combined into a job's
        /// mask.
        /// </summary>
        WORKFLOWTYPE Type
        {
            get;
        }
    }
}
