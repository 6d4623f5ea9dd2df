/*
 * Builds the image-processing setup for a basic scanning document class and writes it out as XML
 * for publishing. OnInitialize installs a BasicImageProcesses collection, fills it from seven
 * overridable factories that each create a disabled process with a fixed key, and then runs the
 * base scanning initialization. PublishImageProcesses sorts the enabled processes into the OCR
 * process, temporary processes and document processes. It writes them as one or two ProcessGroup
 * elements, depending on whether an OCR process and temporary processes are both present. The
 * factory keys are the names BasicImageProcesses looks up when it marks processes temporary after
 * reading saved settings.
 */
using System;
using Obnevio.BatchProcessor.Processes.Proxies;
using System.Xml;

namespace Obnevio.BatchProcessor.ComponentModel
{
    public class BasicDocumentClass : ScanDocumentClass
    {
        protected override ScanningDocumentProperties CreateScanningDocumentProperties()
        {
            return new BasicDocumentProperties();
        }

        /// <summary>
        /// The collection is replaced and filled before the base initialization runs, so it and its
        /// default processes are in place before ScanDocumentClass.OnInitialize and the rest of the
        /// base chain execute.
        /// </summary>
        protected override void OnInitialize()
        {
            ImageProcesses = new BasicImageProcesses();

            CreateBasicProcesses();
            base.OnInitialize();
        }

        protected override string DefaultSampleImageFile => string.Empty;

        /// <summary>
        /// Writes an ImageProcesses element that stays empty when the collection has no processes,
        /// and disabled processes are never written. Example: with Deskew enabled as a document
        /// process, HLineRemove enabled and temporary, and OCR enabled, the output is Processes
        /// containing ProcessGroup[Deskew] followed by ProcessGroup[HLineRemove, OCR]. With the
        /// same setup but OCR disabled, only ProcessGroup[Deskew] is written and HLineRemove is
        /// dropped.
        /// </summary>
        protected override void PublishImageProcesses(XmlWriter writer, IServiceProvider provider)
        {
            writer.WriteStartElement("ImageProcesses");

            //only publish if count is greater than zero
            if (this.ImageProcesses.Count > 0)
            {
                //publish processes in 2 batch groups, enabled temporary (non-publishable) procesess and enabled non-temporary processes, 
                //and put the OCR process in its own batch group after the first batch group
                ProcessProxy ocrProcess = null;
                ProcessList enabledTemporaryProcesses = new ProcessList();
                ProcessList enabledDocumentProcesses = new ProcessList();
                // isRotated is changed only by an enabled temporary rotate process, and takes the
                // value of whether that process has Rotation.None; when several such processes
                // exist, the last one in collection order decides.
                bool isRotated = false;
                foreach (var process in this.ImageProcesses)
                {
                    if (process.Enabled)
                    {
                        if (process.IsOcrProcess)
                        {
                            // If more than one enabled process reports IsOcrProcess, the last one
                            // in collection order is kept and the others are not published.
                            ocrProcess = process;
                        }
                        else if (process.IsTemporary)
                        {
                            if (process is RotatePagedProcessProxy)
                            {
                                isRotated = ((RotateProcessProxy)((RotatePagedProcessProxy)process)).Rotation == Rotation.None;
                            }
                            enabledTemporaryProcesses.Add(process);
                        }
                        else
                        {
                            enabledDocumentProcesses.Add(process);
                        }
                    }
                }

                // The two-group layout is used only when there is an enabled OCR process and at
                // least one enabled temporary process. Document processes come first in their own
                // group, then the temporary processes with OCR last in a second group.
                if (ocrProcess != null && enabledTemporaryProcesses.Count > 0)
                {
                    writer.WriteStartElement("Processes");
                    // Without enabled document processes, the first group is omitted entirely
                    // rather than written empty.
                    if (enabledDocumentProcesses.Count > 0)
                    {
                        writer.WriteStartElement("ProcessGroup");
                        foreach (var process in enabledDocumentProcesses)
                        {
                            ((IBPPublisher)process).Publish(writer, null);
                        }
                        writer.WriteEndElement();
                    }

                    writer.WriteStartElement("ProcessGroup");
                    foreach (var process in enabledTemporaryProcesses)
                    {
                        // When isRotated is true, rotate processes are left out of this group, and
                        // rotation is instead requested through the OCR process's AutoRotate
                        // below.
                        if (!isRotated || !(process is RotatePagedProcessProxy))
                        {
                            ((IBPPublisher)process).Publish(writer, null);
                        }
                    }
                    if (ocrProcess.Enabled)
                    {
                        bool setAutoRotate = false;
                        OmniOcrPagedProcessProxy ocrProcessToEnable = null;
                        if (isRotated)
                        {
                            // Only an OmniOcrPagedProcessProxy has its AutoRotate switch adjusted
                            // here; other OCR process types are published as they are.
                            ocrProcessToEnable = ocrProcess as OmniOcrPagedProcessProxy;
                            if (ocrProcessToEnable != null)
                            {
                                //in case the OCR process has auto rotation disabled, turn it on for publishing and off again afterwards
                                if (!ocrProcessToEnable.AutoRotate)
                                {
                                    setAutoRotate = true;
                                    // AutoRotate is switched on only for the Publish call and
                                    // switched back off right after it, so the process keeps the
                                    // setting it had before publishing.
                                    ocrProcessToEnable.AutoRotate = true;
                                }
                            }
                        }
                        ((IBPPublisher)ocrProcess).Publish(writer, null);

                        if (setAutoRotate && ocrProcessToEnable != null)
                        {
                            ocrProcessToEnable.AutoRotate = false;
                        }
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                else
                {
                    // Temporary processes are not written in this branch, so without an enabled
                    // OCR process they are left out of the published output.
                    enabledTemporaryProcesses.Clear();//just to ensure that if OCR is not to be performed, the rotation process is not enabled temporarily
                    writer.WriteStartElement("Processes");

                    // A single ProcessGroup is written here even if it ends up empty because no
                    // process is enabled; when OCR is enabled, it follows the document processes
                    // in the same group.
                    writer.WriteStartElement("ProcessGroup");
                    foreach (var process in enabledDocumentProcesses)
                    {
                        ((IBPPublisher)process).Publish(writer, null);
                    }
                    if (ocrProcess != null && ocrProcess.Enabled)
                    {
                        ((IBPPublisher)ocrProcess).Publish(writer, null);
                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Exposes the OCR-only enhancement list of the BasicImageProcesses collection; the direct
        /// cast requires ImageProcesses to still be that type, as set in OnInitialize.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal System.Collections.Generic.List<Obnevio.BatchProcessor.Scanning.Basic.Enhancements> OcrOnlyEnhancements
        {
            get
            {
                return ((BasicImageProcesses)this.ImageProcesses).OcrOnlyEnhancements;
            }
        }

        /// <summary>
        /// Adds processes in a fixed order: page removal, invert, deskew, despeckle, rotate,
        /// horizontal and vertical line removal. PublishImageProcesses keeps this order within each
        /// group. An overriding factory can return null to leave its process out. Only the two
        /// line-removal processes start out temporary here; the others are marked temporary by
        /// BasicImageProcesses.SetTemporaryProcesses when their enhancement is listed as OCR-only.
        /// </summary>
        protected virtual void CreateBasicProcesses()
        {
            var pageRemovalProc = CreatePageRemoval();
            if (pageRemovalProc != null)
            {
                ImageProcesses.Add(pageRemovalProc);
            }

            var invertProcess = CreateInvertProcess();
            if (invertProcess != null)
            {
                ImageProcesses.Add(invertProcess);
            }

            var deskewProcess = CreateDeskewProcess();
            if (deskewProcess != null)
            {
                ImageProcesses.Add(deskewProcess);
            }

            var despeckleProcess = CreateDespeckleProcess();
            if (despeckleProcess != null)
            {
                ImageProcesses.Add(despeckleProcess);
            }

            var rotateProcess = CreateRotateProcess();
            if (rotateProcess != null)
            {
                ImageProcesses.Add(rotateProcess);
            }

            var hlineRemovalProcess = CreateHLineRemovalProcess();
            if (hlineRemovalProcess != null)
            {
                hlineRemovalProcess.IsTemporary = true;
                ImageProcesses.Add(hlineRemovalProcess);
            }

            var vlineRemovalProcess = CreateVLineRemoval();
            if (vlineRemovalProcess != null)
            {
                vlineRemovalProcess.IsTemporary = true;
                ImageProcesses.Add(vlineRemovalProcess);
            }
        }

        /// <summary>
        /// Vertical counterpart of CreateHLineRemovalProcess; the key "VLineRemove" is the one
        /// SetTemporaryProcesses looks up for the VLineRemoval enhancement.
        /// </summary>
        protected virtual LineRemovalPagedProcessProxy CreateVLineRemoval()
        {
            var vlineRemovalProcess = new LineRemovalPagedProcessProxy();
            vlineRemovalProcess.Enabled = false;
            vlineRemovalProcess.Name = Obnevio.BatchProcessor.Resources.Basic_VLineProcess;
            vlineRemovalProcess.Key = "VLineRemove";
            vlineRemovalProcess.LineOrientation = LineOrientation.Vertical;

            return vlineRemovalProcess;
        }

        /// <summary>
        /// The key "HLineRemove" must match the lookup for the HLineRemoval enhancement in
        /// BasicImageProcesses. The process starts disabled, like every process these factories
        /// create.
        /// </summary>
        protected virtual LineRemovalPagedProcessProxy CreateHLineRemovalProcess()
        {
            var hlineRemovalProcess = new LineRemovalPagedProcessProxy();
            hlineRemovalProcess.Enabled = false;
            hlineRemovalProcess.Name = Obnevio.BatchProcessor.Resources.Basic_HLineProcess;
            hlineRemovalProcess.Key = "HLineRemove";
            hlineRemovalProcess.LineOrientation = LineOrientation.Horizontal;

            return hlineRemovalProcess;
        }

        protected virtual DespecklePagedProcessProxy CreateDespeckleProcess()
        {
            var despeckleProcess = new DespecklePagedProcessProxy();
            // The speckle size is given as an enum value together with its data, here Size2x2
            // paired with 2.
            despeckleProcess.SpeckleSize = new Obnevio.ComponentModel.EnumWithData<SpeckleSize, int>(SpeckleSize.Size2x2, 2);
            despeckleProcess.Enabled = false;
            despeckleProcess.Name = Obnevio.BatchProcessor.Resources.Basic_DespeckleProcess;
            despeckleProcess.Key = "Despeckle";

            return despeckleProcess;
        }

        protected virtual DeskewPagedProcessProxy CreateDeskewProcess()
        {
            var deskewProcess = new DeskewPagedProcessProxy();
            // The key "Deskew" is the one SetTemporaryProcesses looks up for the Deskew
            // enhancement.
            deskewProcess.DeskewType = SkewDetection.FastestDeskew;
            deskewProcess.Name = Obnevio.BatchProcessor.Resources.Basic_DeskewProcess;
            deskewProcess.Key = "Deskew";
            deskewProcess.Enabled = false;

            return deskewProcess;
        }

        /// <summary>
        /// Starts with Rotation.None. While this process is enabled and temporary, that value makes
        /// PublishImageProcesses leave it out and ask the OCR process to auto-rotate instead. The
        /// key "Rotate" serves both the AutoRotate and FixedRotate enhancements.
        /// </summary>
        protected virtual RotatePagedProcessProxy CreateRotateProcess()
        {
            var rotateProcess = new RotatePagedProcessProxy();
            rotateProcess.Enabled = false;
            rotateProcess.Key = "Rotate";
            rotateProcess.Rotation = Rotation.None;
            rotateProcess.Name = Obnevio.BatchProcessor.Resources.Basic_RotateProcess;

            return rotateProcess;
        }

        /// <summary>
        /// The key "Invert" is the one SetTemporaryProcesses looks up for the Invert enhancement.
        /// </summary>
        protected virtual InvertPagedProcessProxy CreateInvertProcess()
        {
            var invertProcess = new InvertPagedProcessProxy();
            invertProcess.Name = Obnevio.BatchProcessor.Resources.Basic_InvertProcess;
            invertProcess.Key = "Invert";
            invertProcess.Enabled = false;

            return invertProcess;
        }

        /// <summary>
        /// Starts disabled with the AfterPageN criterion and the pair (1, 3000). Its key is not
        /// among those SetTemporaryProcesses looks up, so saved OCR-only enhancements do not mark
        /// it temporary.
        /// </summary>
        protected virtual PageRemovalProcessProxy CreatePageRemoval()
        {
            var pageRemovalProcess = new PageRemovalProcessProxy()
            {
                PageRemovalCriteria = new Obnevio.ComponentModel.EnumWithData<RemovalCriteria, Obnevio.Collections.Pair<int, int>>(RemovalCriteria.AfterPageN, new Obnevio.Collections.Pair<int, int>(1, 3000))
            };
            pageRemovalProcess.Enabled = false;
            pageRemovalProcess.Name = Obnevio.BatchProcessor.Resources.Basic_PageRemoval;
            pageRemovalProcess.Key = "PageRemoval";
            return pageRemovalProcess;
        }
    }
}
