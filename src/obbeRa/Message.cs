namespace obbeRa {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bookmarkservice.example/")]
    public partial class Message {
        
        private int idField;
        
        private int sender_idField;
        
        private int target_idField;
        
        private User senderField;
        
        private int typeField;
        
        private System.DateTime create_timeField;
        
        private string contentField;
        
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
        public int sender_id {
            get {
                return this.sender_idField;
            }
            set {
                this.sender_idField = value;
            }
        }
        
        /// <remarks/>
        public int target_id {
            get {
                return this.target_idField;
            }
            set {
                this.target_idField = value;
            }
        }
        
        /// <remarks/>
        public User sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        /// <remarks/>
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime create_time {
            get {
                return this.create_timeField;
            }
            set {
                this.create_timeField = value;
            }
        }
        
        /// <remarks/>
        public string content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
}
