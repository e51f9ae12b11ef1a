namespace obbeRa {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bookmarkservice.example/")]
    public partial class PrivateFolder {
        
        private int idField;
        
        private int uidField;
        
        private string nameField;
        
        private System.Nullable<int> pidField;
        
        private string remarkField;
        
        private PrivateFolder[] subFoldersField;
        
        private Bookmark[] bookmarksField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> pid {
            get {
                return this.pidField;
            }
            set {
                this.pidField = value;
            }
        }
        
        /// <remarks/>
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        /// <remarks/>
        public PrivateFolder[] subFolders {
            get {
                return this.subFoldersField;
            }
            set {
                this.subFoldersField = value;
            }
        }
        
        /// <remarks/>
        public Bookmark[] bookmarks {
            get {
                return this.bookmarksField;
            }
            set {
                this.bookmarksField = value;
            }
        }
    }
}
