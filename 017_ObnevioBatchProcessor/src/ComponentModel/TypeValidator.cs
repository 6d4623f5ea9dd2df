/*
 * Resolves a type from its assembly-qualified name only when the name appears in one of five fixed
 * lists: capture engines, paged processes, field properties, document classes and zones.
 * ReturnAllowedTypeOrNull picks the lists to search from a ReflectType value and passes a matching
 * name to TypeGetter.GetType. Any name that is not listed gets null without any lookup. Each list
 * property builds a fresh list on every access, and the class is reached through one shared
 * instance.
 */
using System;
using System.Collections.Generic;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class TypeValidator
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards; the class holds no other
        /// state, so any instance would answer the same.
        /// </summary>
        private static TypeValidator instance;
        public static TypeValidator Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new TypeValidator();
                }
                return instance;
            }
        }


        /// <summary>
        /// A new list is built on each get, so a caller that adds or removes entries changes only
        /// its own copy and never what later checks see.
        /// </summary>
        public List<string> EnginesWhiteList
        {
            get
            {
                var result = new List<String>() {
                    "Obnevio.BatchProcessor.Processes.Proxies.UniversalCaptureProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.TWAINProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.ScanConnectProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.KofaxProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.WIAProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a"
                };
                return result;
            }
        }

        /// <summary>
        /// Only process proxies listed here can be resolved under ReflectType.Process; allowing
        /// another process type means adding its exact assembly-qualified name.
        /// </summary>
        public List<string> ProcessesWhiteList
        {
            get
            {
                var result = new List<string>()
                {   "Obnevio.BatchProcessor.Processes.Proxies.BorderPaddingPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.BorderRemovalPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.ColorSmoothingPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.CropPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.DespecklePagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.DeskewPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.DynamicThresholdingPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.InvertPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.LineRemovalPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.PageRemovalProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.ResizePagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.RotatePagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.SmoothPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a",
                    "Obnevio.BatchProcessor.Processes.Proxies.OmniOcrPagedProcessProxy, Obnevio.BatchProcessor.Processes, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a"
                };
                return result;
            }
        }

        /// <summary>
        /// Single-entry list; ReflectType.Field accepts only this one name.
        /// </summary>
        public List<string> FieldsWhiteList
        {
            get
            {
                var result = new List<string> {
                    "Obnevio.BatchProcessor.ComponentModel.FieldProperties, BatchProcessor.Connection, Version=9.1.0.0, Culture=neutral, PublicKeyToken=607dd73ee2bd1c00"
                };
                return result;
            }
        }

        public List<string> DocumentClassWhiteList
        {
            get
            {
                var result = new List<string> {
                    "Obnevio.BatchProcessor.ComponentModel.DocumentClass, Obnevio.BatchProcessor, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a"
                };
                return result;
            }
        }

        public List<string> ZonesWhiteList
        {
            get
            {
                var result = new List<string> {
                    "Obnevio.BatchProcessor.ComponentModel.Zone, Obnevio.BatchProcessor, Version=9.1.0.0, Culture=neutral, PublicKeyToken=35de22b2ae3b724a"
                };
                return result;
            }
        }

        /// <summary>
        /// Returns the resolved Type for an allowed name or null otherwise; reflectType defaults to
        /// All, which searches every list.
        /// </summary>
        public Type ReturnAllowedTypeOrNull(string typeAssemblyQualifiedName, ReflectType reflectType = ReflectType.All)
        {
            switch (reflectType)
            {
                case ReflectType.All:
                    // List.Contains uses ordinal, case-sensitive string equality, so the name must
                    // match an entry in every part, including version, culture and public key
                    // token; e.g. the same type name with the version segment left out returns
                    // null. The lists are rebuilt for each Contains call, up to five per lookup.
                    if (EnginesWhiteList.Contains(typeAssemblyQualifiedName)
                        || ProcessesWhiteList.Contains(typeAssemblyQualifiedName)
                        || FieldsWhiteList.Contains(typeAssemblyQualifiedName)
                        || DocumentClassWhiteList.Contains(typeAssemblyQualifiedName)
                        || ZonesWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        // The name has already passed the list check, so names that are not listed
                        // never reach TypeGetter.
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
                // Each single-category case searches one list, so a process name asked for as
                // ReflectType.Engine returns null even though it is accepted under All.
                case ReflectType.Engine:
                    if (EnginesWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
                case ReflectType.Process:
                    if (ProcessesWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
                case ReflectType.Field:
                    if (FieldsWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
                case ReflectType.DocumentClass:
                    if (DocumentClassWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
                case ReflectType.Zone:
                    if (ZonesWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
                // Any other ReflectType value is treated like All and searches all five lists.
                default:
                    if (EnginesWhiteList.Contains(typeAssemblyQualifiedName)
                        || ProcessesWhiteList.Contains(typeAssemblyQualifiedName)
                        || FieldsWhiteList.Contains(typeAssemblyQualifiedName)
                        || DocumentClassWhiteList.Contains(typeAssemblyQualifiedName)
                        || ZonesWhiteList.Contains(typeAssemblyQualifiedName))
                    {
                        return TypeGetter.GetType(typeAssemblyQualifiedName);
                    }
                    return null;
            }
        }
    }
}
