/*
 * Extends the workflow items presenter with a private paste check that always answers false and a
 * paste handler that returns without inserting anything.
 */
using System.Activities.Presentation.Model;
using System.Activities.Presentation;
using System.Security.Cryptography;
using System.Windows;
using System.Collections.Generic;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class JobItemsPresenter : WorkflowItemsPresenter, ICompositeView
    {
        private bool CanPasteItems(List<object> itemsToPaste)
        {
            return false;
        }

        public void OnItemsPasted(List<object> itemsToPaste, List<object> metaData, Point pastePoint, WorkflowViewElement pastePointReference)
        {
            return;
        }
    }
}
