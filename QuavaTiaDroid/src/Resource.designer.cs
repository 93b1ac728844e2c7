#pragma warning disable 1591

namespace QuavaTia.Droid {
    
    
    /// <summary>
    ///  Clase de recurso, que realiza un seguimiento de los identificadores de recursos incorporados.
    ///   Los identificadores se exponen como variables estáticas.
    /// </summary>
    public partial class Resource {
        
        static Resource() {
        global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
