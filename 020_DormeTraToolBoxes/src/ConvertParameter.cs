using DormeTra.RendaVan;

/// <summary>
/// Converts an argument on its way to a control: a managed wrapper of an engine object goes as the
/// engine's own COM object, which is what the control takes; anything else goes unchanged.
/// </summary>
internal class GlobalInConverter
{
    public static object ObjectToObject(object obj)
    {
        RendaVanClass wrapper = obj as RendaVanClass;
        return wrapper != null ? wrapper.RendaVanInterface : obj;
    }
}

// The input converters of the controls that have no own rule.
internal class ICmnVisualConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class ICharacterBarConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IConverterViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IConvertersViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IDetailViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IDictionaryViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IFontViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IFormViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class ILanguageViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class ISettingViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IThumbnailViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IWFInfoViewConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }
internal class IWorkflowBarConvertInParameter { public static object ObjectToObject(object obj) => GlobalInConverter.ObjectToObject(obj); }

// The output converters: the engine object a control hands back (the selected converter, or the
// converter, document, setting node or workflow handler of an event) is wrapped again, as the
// engine wrapper does itself; anything else goes unchanged.
internal class IConvertersViewConvertOutParameter { public static object ObjectToObject(object obj) => ConverterMarshaler.ObjectToObject(obj); }
internal class IConvertersViewEventsConvertOutParameter { public static object ObjectToObject(object obj) => ConverterMarshaler.ObjectToObject(obj); }
internal class IDetailViewEventsConvertOutParameter { public static object ObjectToObject(object obj) => DocumentWrapper.ObjectToObject(obj); }
internal class IThumbnailViewEventsConvertOutParameter { public static object ObjectToObject(object obj) => DocumentWrapper.ObjectToObject(obj); }
internal class ISettingViewEventsConvertOutParameter { public static object ObjectToObject(object obj) => SettingNodeFactory.ObjectToObject(obj); }
internal class IFormViewEventsConvertOutParameter { public static object ObjectToObject(object obj) => obj is IWFHandler h ? WFHandlerWrapper.InterfaceToClass(h) : obj; }
internal class IWorkflowBarEventsConvertOutParameter { public static object ObjectToObject(object obj) => IFormViewEventsConvertOutParameter.ObjectToObject(obj); }
