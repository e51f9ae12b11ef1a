namespace obbeRa {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    public delegate void addRssGroupCompletedEventHandler(object sender, addRssGroupCompletedEventArgs e);
}
