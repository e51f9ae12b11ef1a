namespace obbeRa {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    public delegate void updateRssGroupCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
