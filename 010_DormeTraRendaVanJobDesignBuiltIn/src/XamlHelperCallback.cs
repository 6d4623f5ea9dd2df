/*
 * Impersonates the designer's internal IWorkflowDesignerXamlHelperExecutionContext with a
 * RealProxy, so that WorkflowDesignerXamlHelper can serialize a job without a WorkflowDesigner.
 * The static constructor resolves the internal types, constructors and SerializeToString by
 * reflection. JobExecutionUnit.SaveJob builds a helper around GetTransparentProxy and calls
 * SerializeToString. Every interface call then arrives at Invoke, which answers property reads
 * from fields the constructor filled from the EditingContext and acknowledges the serialization
 * callbacks without acting on them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Activities.Debugger.Symbol;
using System.Activities.Presentation;
using System.Activities.Presentation.Hosting;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// XamlHelperCallback is an proxy that provides all required callbacks to run 
    /// wf XamlHelper within ocr wf context.
    /// </summary>
    public class XamlHelperCallback: RealProxy, IRemotingTypeInfo
        {
            #region reflect XamlHelper class

            /// <summary>
            /// The internal interface the proxy poses as; it is passed to the RealProxy base
            /// constructor and is the only type CanCastTo accepts.
            /// </summary>
            static internal Type typeinterface;
            static internal Type typexamlschemacontext;
            static internal System.Reflection.ConstructorInfo constructorinfoxamlschemacontext;
            static internal Type typeviewstateidmanager;
            static internal System.Reflection.ConstructorInfo constructorinfoviewstateidmanager;
            static internal Type typexamlhelper;
            static internal System.Reflection.ConstructorInfo constructorinfoxamlhelper;
            static internal System.Reflection.MethodInfo methodinfoxamlhelper;

            static XamlHelperCallback()
            {
                // Every type is looked up by name in the assembly containing WorkflowDesigner.
                // Assembly.GetType returns null for an unknown name, and the GetConstructor call
                // that follows would then fail inside this type initializer.
                Assembly assembly = typeof(System.Activities.Presentation.WorkflowDesigner).Assembly;
                typeinterface = assembly.GetType("Microsoft.Activities.Presentation.Xaml.IWorkflowDesignerXamlHelperExecutionContext");
                typexamlschemacontext = assembly.GetType("Microsoft.Activities.Presentation.Xaml.WorkflowDesignerXamlSchemaContext");
                constructorinfoxamlschemacontext = typexamlschemacontext.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(EditingContext) }, null);
                typeviewstateidmanager = assembly.GetType("Microsoft.Activities.Presentation.Xaml.ViewStateIdManager");
                constructorinfoviewstateidmanager = typeviewstateidmanager.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                typexamlhelper = assembly.GetType("Microsoft.Activities.Presentation.Xaml.WorkflowDesignerXamlHelper");
                // The helper's constructor takes the execution-context interface, which is why
                // SaveJob passes it the transparent proxy.
                constructorinfoxamlhelper = typexamlhelper.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeinterface }, null);
                // Resolved with the exact (object, string) signature, matching the Job and file
                // name that SaveJob passes.
                methodinfoxamlhelper = typexamlhelper.GetMethod("SerializeToString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(object), typeof(string) }, null);
            }

            #endregion reflect XamlHelper class

            #region required for implementing proxy

            /// <summary>
            /// Required by IRemotingTypeInfo; this class never reads it.
            /// </summary>
            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                // The transparent proxy can be cast only to the execution-context interface; casts
                // to any other type fail.
                return fromType == typeinterface;
            }

            #endregion required for implementing proxy

            internal WorkflowSymbol workflowsymbol;
            internal string localassemblyname;
            internal object viewstateidmanager;
            internal System.Runtime.Versioning.FrameworkName frameworkname;
            internal object xamlschemacontext;

            /// <summary>
            /// We intercept all calls that are made from the XamlHelper,
            /// to give him the required fake implementation to make them work.
            /// 
            /// SerializeToString(object o, string fileName) is the only method in use of XamlHelper (see MethodInfo methodinfoxamlhelper).
            /// This is the only executed path that runs down to xaml serializer.
            /// 
            /// </summary>
            /// <param name="msg"></param>
            /// <returns></returns>
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage message = msg as IMethodCallMessage;
                // Only method-call messages with a target method are handled; anything else is
                // rejected.
                if ((message == null) || (message.MethodBase == null))
                {
                    throw new NotSupportedException();
                }
                switch (message.MethodBase.Name)
                {
                    case "get_FrameworkName":
                        // A ReturnMessage with no out arguments hands the stored field back as the
                        // property value.
                        return new ReturnMessage(frameworkname, null, 0, message.LogicalCallContext, message);
                    case "get_XamlSchemaContext":
                        return new ReturnMessage(xamlschemacontext, null, 0, message.LogicalCallContext, message);
                    case "get_IdManager":
                        return new ReturnMessage(viewstateidmanager, null, 0, message.LogicalCallContext, message);
                    case "get_LocalAssemblyName":
                        return new ReturnMessage(localassemblyname, null, 0, message.LogicalCallContext, message);
                    case "get_LastWorkflowSymbol":
                        return new ReturnMessage(workflowsymbol, null, 0, message.LogicalCallContext, message);
                    case "set_LastWorkflowSymbol":
                        // Stores the symbol the serializer passes in, so a later
                        // get_LastWorkflowSymbol returns it; an argument that is not a
                        // WorkflowSymbol is stored as null.
                        workflowsymbol = message.Args[0] as WorkflowSymbol;
                        return new ReturnMessage(null, null, 0, message.LogicalCallContext, message);
                    // The four notification callbacks are acknowledged with an empty return and
                    // have no effect.
                    case "OnBeforeDeserialize":
                        return new ReturnMessage(null, null, 0, message.LogicalCallContext, message);
                    case "OnSerializationCompleted":
                        return new ReturnMessage(null, null, 0, message.LogicalCallContext, message);
                    case "OnSourceLocationFound":
                        return new ReturnMessage(null, null, 0, message.LogicalCallContext, message);
                    case "OnAfterDeserialize":
                        return new ReturnMessage(null, null, 0, message.LogicalCallContext, message);
                    default:
                        // Any other member fails with NotSupportedException, which surfaces to the
                        // caller of SerializeToString.
                        throw new NotSupportedException();
                }
            }

            /// <summary>
            /// base(typeinterface) makes the transparent proxy present the execution-context
            /// interface.
            /// </summary>
            public XamlHelperCallback(EditingContext context) : base(typeinterface)
            {
                AssemblyContextControlItem assemblyreference;

                //
                // Assembly reference symbol
                // 
                assemblyreference = (AssemblyContextControlItem)(context.Items.GetValue<AssemblyContextControlItem>());
                // Without an AssemblyContextControlItem or its LocalAssemblyName,
                // localassemblyname stays null, and null is then passed to the schema context.
                if (assemblyreference != null && assemblyreference.LocalAssemblyName != null)
                {
                    localassemblyname = assemblyreference.LocalAssemblyName.Name;
                }
                // Each callback object, and so each save, gets a fresh view-state id manager.
                viewstateidmanager = constructorinfoviewstateidmanager.Invoke(null);
                var config = (System.Activities.Presentation.DesignerConfigurationService)context.Services.GetService<System.Activities.Presentation.DesignerConfigurationService>();
                if (config != null)
                {
                    frameworkname = config.TargetFrameworkName;
                }
                else
                {
                    // Falls back to .NET Framework 4.0 when the editing context has no
                    // DesignerConfigurationService.
                    frameworkname = new System.Runtime.Versioning.FrameworkName(".NETFramework", new Version(4, 0));
                }
                // Created last because it needs localassemblyname together with the editing
                // context.
                xamlschemacontext = constructorinfoxamlschemacontext.Invoke(new object[] { localassemblyname, context });
            }
        }
}
