namespace obbeRa {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bookmarkservice.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum ShareType {
        
        Only_Me,
        
        WithAnybody,
    }
}
