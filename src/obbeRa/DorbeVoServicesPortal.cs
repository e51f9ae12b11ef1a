namespace obbeRa {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DorbeVoServicesPortalSoap", Namespace="http://www.bookmarkservice.example/")]
    public partial class DorbeVoServicesPortal : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback updateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback altCurrentUserPasswdOperationCompleted;
        
        private System.Threading.SendOrPostCallback currentUserStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllBookmarksOfCurrentUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback addPrivateFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback delPrivateFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback addBookmarkOperationCompleted;
        
        private System.Threading.SendOrPostCallback delBookmarkOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPrivateNoteTagsOfCurrentUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPrivateNoteTagByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback addPrivateNoteTagOperationCompleted;
        
        private System.Threading.SendOrPostCallback updatePrivateNoteTagOperationCompleted;
        
        private System.Threading.SendOrPostCallback deletePrivateNoteTagOperationCompleted;
        
        private System.Threading.SendOrPostCallback addPrivateNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback deletePrivateNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPrivateNoteByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback addRssGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateRssGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback delRssGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback addRssOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateRssOperationCompleted;
        
        private System.Threading.SendOrPostCallback delRssOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFriendGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback addFriendGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateFriendGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFriendGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback addFriendOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateFriendOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFriendOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMessageOfCurrentUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback addMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback delMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTopicOperationCompleted;
        
        private System.Threading.SendOrPostCallback delTopicOperationCompleted;
        
        /// <remarks/>
        public DorbeVoServicesPortal() {
            this.Url = velveTo.Public.Configuration.serverUrl + velveTo.Public.ConstValue.ServicePage_URL;
        }
        
        /// <remarks/>
        public event updateUserCompletedEventHandler updateUserCompleted;
        
        /// <remarks/>
        public event altCurrentUserPasswdCompletedEventHandler altCurrentUserPasswdCompleted;
        
        /// <remarks/>
        public event currentUserStatusCompletedEventHandler currentUserStatusCompleted;
        
        /// <remarks/>
        public event getAllBookmarksOfCurrentUserCompletedEventHandler getAllBookmarksOfCurrentUserCompleted;
        
        /// <remarks/>
        public event addPrivateFolderCompletedEventHandler addPrivateFolderCompleted;
        
        /// <remarks/>
        public event delPrivateFolderCompletedEventHandler delPrivateFolderCompleted;
        
        /// <remarks/>
        public event addBookmarkCompletedEventHandler addBookmarkCompleted;
        
        /// <remarks/>
        public event delBookmarkCompletedEventHandler delBookmarkCompleted;
        
        /// <remarks/>
        public event getPrivateNoteTagsOfCurrentUserCompletedEventHandler getPrivateNoteTagsOfCurrentUserCompleted;
        
        /// <remarks/>
        public event getPrivateNoteTagByIDCompletedEventHandler getPrivateNoteTagByIDCompleted;
        
        /// <remarks/>
        public event addPrivateNoteTagCompletedEventHandler addPrivateNoteTagCompleted;
        
        /// <remarks/>
        public event updatePrivateNoteTagCompletedEventHandler updatePrivateNoteTagCompleted;
        
        /// <remarks/>
        public event deletePrivateNoteTagCompletedEventHandler deletePrivateNoteTagCompleted;
        
        /// <remarks/>
        public event addPrivateNoteCompletedEventHandler addPrivateNoteCompleted;
        
        /// <remarks/>
        public event deletePrivateNoteCompletedEventHandler deletePrivateNoteCompleted;
        
        /// <remarks/>
        public event getPrivateNoteByIDCompletedEventHandler getPrivateNoteByIDCompleted;
        
        /// <remarks/>
        public event addRssGroupCompletedEventHandler addRssGroupCompleted;
        
        /// <remarks/>
        public event updateRssGroupCompletedEventHandler updateRssGroupCompleted;
        
        /// <remarks/>
        public event delRssGroupCompletedEventHandler delRssGroupCompleted;
        
        /// <remarks/>
        public event addRssCompletedEventHandler addRssCompleted;
        
        /// <remarks/>
        public event updateRssCompletedEventHandler updateRssCompleted;
        
        /// <remarks/>
        public event delRssCompletedEventHandler delRssCompleted;
        
        /// <remarks/>
        public event getFriendGroupsCompletedEventHandler getFriendGroupsCompleted;
        
        /// <remarks/>
        public event addFriendGroupCompletedEventHandler addFriendGroupCompleted;
        
        /// <remarks/>
        public event updateFriendGroupCompletedEventHandler updateFriendGroupCompleted;
        
        /// <remarks/>
        public event deleteFriendGroupCompletedEventHandler deleteFriendGroupCompleted;
        
        /// <remarks/>
        public event addFriendCompletedEventHandler addFriendCompleted;
        
        /// <remarks/>
        public event updateFriendCompletedEventHandler updateFriendCompleted;
        
        /// <remarks/>
        public event deleteFriendCompletedEventHandler deleteFriendCompleted;
        
        /// <remarks/>
        public event getMessageOfCurrentUserCompletedEventHandler getMessageOfCurrentUserCompleted;
        
        /// <remarks/>
        public event addMessageCompletedEventHandler addMessageCompleted;
        
        /// <remarks/>
        public event delMessageCompletedEventHandler delMessageCompleted;
        
        /// <remarks/>
        public event addTopicCompletedEventHandler addTopicCompleted;
        
        /// <remarks/>
        public event delTopicCompletedEventHandler delTopicCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/login", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User login(string name, string passwd, int clientVersion, int serverVersion, string key) {
            object[] results = this.Invoke("login", new object[] {
                        name, passwd, clientVersion, serverVersion, key});
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/register", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void register(User user) {
            this.Invoke("register", new object[] {
                        user});
        }
        
        /// <remarks/>
        public System.IAsyncResult Beginregister(User user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("register", new object[] {
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public void Endregister(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getUserByName", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User getUserByName(string name) {
            object[] results = this.Invoke("getUserByName", new object[] {
                        name});
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getUserByID", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User getUserByID(int id, string key) {
            object[] results = this.Invoke("getUserByID", new object[] {
                        id, key});
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updateUser", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updateUser(User user, string key) {
            this.Invoke("updateUser", new object[] {
                        user, key});
        }
        
        /// <remarks/>
        public void updateUserAsync(User user, string key) {
            this.updateUserAsync(user, key, null);
        }
        
        /// <remarks/>
        public void updateUserAsync(User user, string key, object userState) {
            if ((this.updateUserOperationCompleted == null)) {
                this.updateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateUserOperationCompleted);
            }
            this.InvokeAsync("updateUser", new object[] {
                        user, key}, this.updateUserOperationCompleted, userState);
        }
        
        private void OnupdateUserOperationCompleted(object arg) {
            if ((this.updateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/altCurrentUserPasswd", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void altCurrentUserPasswd(string oldPasswd, string newPasswd, string key) {
            this.Invoke("altCurrentUserPasswd", new object[] {
                        oldPasswd, newPasswd, key});
        }
        
        /// <remarks/>
        public void altCurrentUserPasswdAsync(string oldPasswd, string newPasswd, string key) {
            this.altCurrentUserPasswdAsync(oldPasswd, newPasswd, key, null);
        }
        
        /// <remarks/>
        public void altCurrentUserPasswdAsync(string oldPasswd, string newPasswd, string key, object userState) {
            if ((this.altCurrentUserPasswdOperationCompleted == null)) {
                this.altCurrentUserPasswdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaltCurrentUserPasswdOperationCompleted);
            }
            this.InvokeAsync("altCurrentUserPasswd", new object[] {
                        oldPasswd, newPasswd, key}, this.altCurrentUserPasswdOperationCompleted, userState);
        }
        
        private void OnaltCurrentUserPasswdOperationCompleted(object arg) {
            if ((this.altCurrentUserPasswdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.altCurrentUserPasswdCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/currentUserStatus", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OnlineCheck_Result currentUserStatus(string key) {
            object[] results = this.Invoke("currentUserStatus", new object[] {
                        key});
            return ((OnlineCheck_Result)(results[0]));
        }
        
        /// <remarks/>
        public void currentUserStatusAsync(string key) {
            this.currentUserStatusAsync(key, null);
        }
        
        /// <remarks/>
        public void currentUserStatusAsync(string key, object userState) {
            if ((this.currentUserStatusOperationCompleted == null)) {
                this.currentUserStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OncurrentUserStatusOperationCompleted);
            }
            this.InvokeAsync("currentUserStatus", new object[] {
                        key}, this.currentUserStatusOperationCompleted, userState);
        }
        
        private void OncurrentUserStatusOperationCompleted(object arg) {
            if ((this.currentUserStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.currentUserStatusCompleted(this, new currentUserStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getUserDisplayStatusBatch", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Display_Status[] getUserDisplayStatusBatch(int[] ids, string key) {
            object[] results = this.Invoke("getUserDisplayStatusBatch", new object[] {
                        ids, key});
            return ((Display_Status[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getAllBookmarksOfCurrentUser", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrivateFolder getAllBookmarksOfCurrentUser(string key) {
            object[] results = this.Invoke("getAllBookmarksOfCurrentUser", new object[] {
                        key});
            return ((PrivateFolder)(results[0]));
        }
        
        /// <remarks/>
        public void getAllBookmarksOfCurrentUserAsync(string key) {
            this.getAllBookmarksOfCurrentUserAsync(key, null);
        }
        
        /// <remarks/>
        public void getAllBookmarksOfCurrentUserAsync(string key, object userState) {
            if ((this.getAllBookmarksOfCurrentUserOperationCompleted == null)) {
                this.getAllBookmarksOfCurrentUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllBookmarksOfCurrentUserOperationCompleted);
            }
            this.InvokeAsync("getAllBookmarksOfCurrentUser", new object[] {
                        key}, this.getAllBookmarksOfCurrentUserOperationCompleted, userState);
        }
        
        private void OngetAllBookmarksOfCurrentUserOperationCompleted(object arg) {
            if ((this.getAllBookmarksOfCurrentUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllBookmarksOfCurrentUserCompleted(this, new getAllBookmarksOfCurrentUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addPrivateFolder", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addPrivateFolder(PrivateFolder folder, string key) {
            object[] results = this.Invoke("addPrivateFolder", new object[] {
                        folder, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addPrivateFolderAsync(PrivateFolder folder, string key) {
            this.addPrivateFolderAsync(folder, key, null);
        }
        
        /// <remarks/>
        public void addPrivateFolderAsync(PrivateFolder folder, string key, object userState) {
            if ((this.addPrivateFolderOperationCompleted == null)) {
                this.addPrivateFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddPrivateFolderOperationCompleted);
            }
            this.InvokeAsync("addPrivateFolder", new object[] {
                        folder, key}, this.addPrivateFolderOperationCompleted, userState);
        }
        
        private void OnaddPrivateFolderOperationCompleted(object arg) {
            if ((this.addPrivateFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addPrivateFolderCompleted(this, new addPrivateFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updatePrivateFolder", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updatePrivateFolder(PrivateFolder folder, string key) {
            this.Invoke("updatePrivateFolder", new object[] {
                        folder, key});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/delPrivateFolder", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void delPrivateFolder(int id, string key) {
            this.Invoke("delPrivateFolder", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void delPrivateFolderAsync(int id, string key) {
            this.delPrivateFolderAsync(id, key, null);
        }
        
        /// <remarks/>
        public void delPrivateFolderAsync(int id, string key, object userState) {
            if ((this.delPrivateFolderOperationCompleted == null)) {
                this.delPrivateFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OndelPrivateFolderOperationCompleted);
            }
            this.InvokeAsync("delPrivateFolder", new object[] {
                        id, key}, this.delPrivateFolderOperationCompleted, userState);
        }
        
        private void OndelPrivateFolderOperationCompleted(object arg) {
            if ((this.delPrivateFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delPrivateFolderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addBookmark", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addBookmark(Bookmark bookmark, string key) {
            object[] results = this.Invoke("addBookmark", new object[] {
                        bookmark, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addBookmarkAsync(Bookmark bookmark, string key) {
            this.addBookmarkAsync(bookmark, key, null);
        }
        
        /// <remarks/>
        public void addBookmarkAsync(Bookmark bookmark, string key, object userState) {
            if ((this.addBookmarkOperationCompleted == null)) {
                this.addBookmarkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddBookmarkOperationCompleted);
            }
            this.InvokeAsync("addBookmark", new object[] {
                        bookmark, key}, this.addBookmarkOperationCompleted, userState);
        }
        
        private void OnaddBookmarkOperationCompleted(object arg) {
            if ((this.addBookmarkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addBookmarkCompleted(this, new addBookmarkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updateBookmark", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updateBookmark(Bookmark bookmark, string key) {
            this.Invoke("updateBookmark", new object[] {
                        bookmark, key});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/delBookmark", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void delBookmark(int id, string key) {
            this.Invoke("delBookmark", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void delBookmarkAsync(int id, string key) {
            this.delBookmarkAsync(id, key, null);
        }
        
        /// <remarks/>
        public void delBookmarkAsync(int id, string key, object userState) {
            if ((this.delBookmarkOperationCompleted == null)) {
                this.delBookmarkOperationCompleted = new System.Threading.SendOrPostCallback(this.OndelBookmarkOperationCompleted);
            }
            this.InvokeAsync("delBookmark", new object[] {
                        id, key}, this.delBookmarkOperationCompleted, userState);
        }
        
        private void OndelBookmarkOperationCompleted(object arg) {
            if ((this.delBookmarkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delBookmarkCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getSharedBookmarksOfUser", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Bookmark[] getSharedBookmarksOfUser(int uid, string key) {
            object[] results = this.Invoke("getSharedBookmarksOfUser", new object[] {
                        uid, key});
            return ((Bookmark[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNoteTagsOfCurrentUser", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrivateNoteTag[] getPrivateNoteTagsOfCurrentUser(string key) {
            object[] results = this.Invoke("getPrivateNoteTagsOfCurrentUser", new object[] {
                        key});
            return ((PrivateNoteTag[])(results[0]));
        }
        
        /// <remarks/>
        public void getPrivateNoteTagsOfCurrentUserAsync(string key) {
            this.getPrivateNoteTagsOfCurrentUserAsync(key, null);
        }
        
        /// <remarks/>
        public void getPrivateNoteTagsOfCurrentUserAsync(string key, object userState) {
            if ((this.getPrivateNoteTagsOfCurrentUserOperationCompleted == null)) {
                this.getPrivateNoteTagsOfCurrentUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPrivateNoteTagsOfCurrentUserOperationCompleted);
            }
            this.InvokeAsync("getPrivateNoteTagsOfCurrentUser", new object[] {
                        key}, this.getPrivateNoteTagsOfCurrentUserOperationCompleted, userState);
        }
        
        private void OngetPrivateNoteTagsOfCurrentUserOperationCompleted(object arg) {
            if ((this.getPrivateNoteTagsOfCurrentUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPrivateNoteTagsOfCurrentUserCompleted(this, new getPrivateNoteTagsOfCurrentUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNoteTagByID", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrivateNoteTag getPrivateNoteTagByID(int id, string key) {
            object[] results = this.Invoke("getPrivateNoteTagByID", new object[] {
                        id, key});
            return ((PrivateNoteTag)(results[0]));
        }
        
        /// <remarks/>
        public void getPrivateNoteTagByIDAsync(int id, string key) {
            this.getPrivateNoteTagByIDAsync(id, key, null);
        }
        
        /// <remarks/>
        public void getPrivateNoteTagByIDAsync(int id, string key, object userState) {
            if ((this.getPrivateNoteTagByIDOperationCompleted == null)) {
                this.getPrivateNoteTagByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPrivateNoteTagByIDOperationCompleted);
            }
            this.InvokeAsync("getPrivateNoteTagByID", new object[] {
                        id, key}, this.getPrivateNoteTagByIDOperationCompleted, userState);
        }
        
        private void OngetPrivateNoteTagByIDOperationCompleted(object arg) {
            if ((this.getPrivateNoteTagByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPrivateNoteTagByIDCompleted(this, new getPrivateNoteTagByIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addPrivateNoteTag", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addPrivateNoteTag(PrivateNoteTag tag, string key) {
            object[] results = this.Invoke("addPrivateNoteTag", new object[] {
                        tag, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddPrivateNoteTag(PrivateNoteTag tag, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addPrivateNoteTag", new object[] {
                        tag, key}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndaddPrivateNoteTag(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addPrivateNoteTagAsync(PrivateNoteTag tag, string key) {
            this.addPrivateNoteTagAsync(tag, key, null);
        }
        
        /// <remarks/>
        public void addPrivateNoteTagAsync(PrivateNoteTag tag, string key, object userState) {
            if ((this.addPrivateNoteTagOperationCompleted == null)) {
                this.addPrivateNoteTagOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddPrivateNoteTagOperationCompleted);
            }
            this.InvokeAsync("addPrivateNoteTag", new object[] {
                        tag, key}, this.addPrivateNoteTagOperationCompleted, userState);
        }
        
        private void OnaddPrivateNoteTagOperationCompleted(object arg) {
            if ((this.addPrivateNoteTagCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addPrivateNoteTagCompleted(this, new addPrivateNoteTagCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updatePrivateNoteTag", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updatePrivateNoteTag(PrivateNoteTag tag, string key) {
            this.Invoke("updatePrivateNoteTag", new object[] {
                        tag, key});
        }
        
        /// <remarks/>
        public void updatePrivateNoteTagAsync(PrivateNoteTag tag, string key) {
            this.updatePrivateNoteTagAsync(tag, key, null);
        }
        
        /// <remarks/>
        public void updatePrivateNoteTagAsync(PrivateNoteTag tag, string key, object userState) {
            if ((this.updatePrivateNoteTagOperationCompleted == null)) {
                this.updatePrivateNoteTagOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdatePrivateNoteTagOperationCompleted);
            }
            this.InvokeAsync("updatePrivateNoteTag", new object[] {
                        tag, key}, this.updatePrivateNoteTagOperationCompleted, userState);
        }
        
        private void OnupdatePrivateNoteTagOperationCompleted(object arg) {
            if ((this.updatePrivateNoteTagCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updatePrivateNoteTagCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/deletePrivateNoteTag", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deletePrivateNoteTag(int id, string key) {
            this.Invoke("deletePrivateNoteTag", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void deletePrivateNoteTagAsync(int id, string key) {
            this.deletePrivateNoteTagAsync(id, key, null);
        }
        
        /// <remarks/>
        public void deletePrivateNoteTagAsync(int id, string key, object userState) {
            if ((this.deletePrivateNoteTagOperationCompleted == null)) {
                this.deletePrivateNoteTagOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeletePrivateNoteTagOperationCompleted);
            }
            this.InvokeAsync("deletePrivateNoteTag", new object[] {
                        id, key}, this.deletePrivateNoteTagOperationCompleted, userState);
        }
        
        private void OndeletePrivateNoteTagOperationCompleted(object arg) {
            if ((this.deletePrivateNoteTagCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deletePrivateNoteTagCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addPrivateNote", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addPrivateNote(PrivateNote note, string key) {
            object[] results = this.Invoke("addPrivateNote", new object[] {
                        note, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addPrivateNoteAsync(PrivateNote note, string key) {
            this.addPrivateNoteAsync(note, key, null);
        }
        
        /// <remarks/>
        public void addPrivateNoteAsync(PrivateNote note, string key, object userState) {
            if ((this.addPrivateNoteOperationCompleted == null)) {
                this.addPrivateNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddPrivateNoteOperationCompleted);
            }
            this.InvokeAsync("addPrivateNote", new object[] {
                        note, key}, this.addPrivateNoteOperationCompleted, userState);
        }
        
        private void OnaddPrivateNoteOperationCompleted(object arg) {
            if ((this.addPrivateNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addPrivateNoteCompleted(this, new addPrivateNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updatePrivateNote", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updatePrivateNote(PrivateNote note, string key) {
            this.Invoke("updatePrivateNote", new object[] {
                        note, key});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/deletePrivateNote", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deletePrivateNote(int id, string key) {
            this.Invoke("deletePrivateNote", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void deletePrivateNoteAsync(int id, string key) {
            this.deletePrivateNoteAsync(id, key, null);
        }
        
        /// <remarks/>
        public void deletePrivateNoteAsync(int id, string key, object userState) {
            if ((this.deletePrivateNoteOperationCompleted == null)) {
                this.deletePrivateNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeletePrivateNoteOperationCompleted);
            }
            this.InvokeAsync("deletePrivateNote", new object[] {
                        id, key}, this.deletePrivateNoteOperationCompleted, userState);
        }
        
        private void OndeletePrivateNoteOperationCompleted(object arg) {
            if ((this.deletePrivateNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deletePrivateNoteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNoteByID", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrivateNote getPrivateNoteByID(int id, string key) {
            object[] results = this.Invoke("getPrivateNoteByID", new object[] {
                        id, key});
            return ((PrivateNote)(results[0]));
        }
        
        /// <remarks/>
        public void getPrivateNoteByIDAsync(int id, string key) {
            this.getPrivateNoteByIDAsync(id, key, null);
        }
        
        /// <remarks/>
        public void getPrivateNoteByIDAsync(int id, string key, object userState) {
            if ((this.getPrivateNoteByIDOperationCompleted == null)) {
                this.getPrivateNoteByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPrivateNoteByIDOperationCompleted);
            }
            this.InvokeAsync("getPrivateNoteByID", new object[] {
                        id, key}, this.getPrivateNoteByIDOperationCompleted, userState);
        }
        
        private void OngetPrivateNoteByIDOperationCompleted(object arg) {
            if ((this.getPrivateNoteByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPrivateNoteByIDCompleted(this, new getPrivateNoteByIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNotesByTime", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrivateNote[] getPrivateNotesByTime(System.DateTime begin, System.DateTime end, string key) {
            object[] results = this.Invoke("getPrivateNotesByTime", new object[] {
                        begin, end, key});
            return ((PrivateNote[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNotesOfTag", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrivateNote[] getPrivateNotesOfTag(int tagId, string key) {
            object[] results = this.Invoke("getPrivateNotesOfTag", new object[] {
                        tagId, key});
            return ((PrivateNote[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNotesCountOfMonth", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long[] getPrivateNotesCountOfMonth(int year, string key) {
            object[] results = this.Invoke("getPrivateNotesCountOfMonth", new object[] {
                        year, key});
            return ((long[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPrivateNotesCountOfDay", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long[] getPrivateNotesCountOfDay(int year, int month, string key) {
            object[] results = this.Invoke("getPrivateNotesCountOfDay", new object[] {
                        year, month, key});
            return ((long[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getRssGroupsOfCurrentUser", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RssGroup[] getRssGroupsOfCurrentUser(string key) {
            object[] results = this.Invoke("getRssGroupsOfCurrentUser", new object[] {
                        key});
            return ((RssGroup[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getPublicRssGroups", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RssGroup[] getPublicRssGroups(string key) {
            object[] results = this.Invoke("getPublicRssGroups", new object[] {
                        key});
            return ((RssGroup[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addRssGroup", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addRssGroup(RssGroup group, string key) {
            object[] results = this.Invoke("addRssGroup", new object[] {
                        group, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addRssGroupAsync(RssGroup group, string key) {
            this.addRssGroupAsync(group, key, null);
        }
        
        /// <remarks/>
        public void addRssGroupAsync(RssGroup group, string key, object userState) {
            if ((this.addRssGroupOperationCompleted == null)) {
                this.addRssGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddRssGroupOperationCompleted);
            }
            this.InvokeAsync("addRssGroup", new object[] {
                        group, key}, this.addRssGroupOperationCompleted, userState);
        }
        
        private void OnaddRssGroupOperationCompleted(object arg) {
            if ((this.addRssGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addRssGroupCompleted(this, new addRssGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updateRssGroup", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updateRssGroup(RssGroup group, string key) {
            this.Invoke("updateRssGroup", new object[] {
                        group, key});
        }
        
        /// <remarks/>
        public void updateRssGroupAsync(RssGroup group, string key) {
            this.updateRssGroupAsync(group, key, null);
        }
        
        /// <remarks/>
        public void updateRssGroupAsync(RssGroup group, string key, object userState) {
            if ((this.updateRssGroupOperationCompleted == null)) {
                this.updateRssGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateRssGroupOperationCompleted);
            }
            this.InvokeAsync("updateRssGroup", new object[] {
                        group, key}, this.updateRssGroupOperationCompleted, userState);
        }
        
        private void OnupdateRssGroupOperationCompleted(object arg) {
            if ((this.updateRssGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateRssGroupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/delRssGroup", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void delRssGroup(int id, string key) {
            this.Invoke("delRssGroup", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void delRssGroupAsync(int id, string key) {
            this.delRssGroupAsync(id, key, null);
        }
        
        /// <remarks/>
        public void delRssGroupAsync(int id, string key, object userState) {
            if ((this.delRssGroupOperationCompleted == null)) {
                this.delRssGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OndelRssGroupOperationCompleted);
            }
            this.InvokeAsync("delRssGroup", new object[] {
                        id, key}, this.delRssGroupOperationCompleted, userState);
        }
        
        private void OndelRssGroupOperationCompleted(object arg) {
            if ((this.delRssGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delRssGroupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addRss", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addRss(Rss rss, string key) {
            object[] results = this.Invoke("addRss", new object[] {
                        rss, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addRssAsync(Rss rss, string key) {
            this.addRssAsync(rss, key, null);
        }
        
        /// <remarks/>
        public void addRssAsync(Rss rss, string key, object userState) {
            if ((this.addRssOperationCompleted == null)) {
                this.addRssOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddRssOperationCompleted);
            }
            this.InvokeAsync("addRss", new object[] {
                        rss, key}, this.addRssOperationCompleted, userState);
        }
        
        private void OnaddRssOperationCompleted(object arg) {
            if ((this.addRssCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addRssCompleted(this, new addRssCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updateRss", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updateRss(Rss rss, string key) {
            this.Invoke("updateRss", new object[] {
                        rss, key});
        }
        
        /// <remarks/>
        public void updateRssAsync(Rss rss, string key) {
            this.updateRssAsync(rss, key, null);
        }
        
        /// <remarks/>
        public void updateRssAsync(Rss rss, string key, object userState) {
            if ((this.updateRssOperationCompleted == null)) {
                this.updateRssOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateRssOperationCompleted);
            }
            this.InvokeAsync("updateRss", new object[] {
                        rss, key}, this.updateRssOperationCompleted, userState);
        }
        
        private void OnupdateRssOperationCompleted(object arg) {
            if ((this.updateRssCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateRssCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/delRss", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void delRss(int id, string key) {
            this.Invoke("delRss", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void delRssAsync(int id, string key) {
            this.delRssAsync(id, key, null);
        }
        
        /// <remarks/>
        public void delRssAsync(int id, string key, object userState) {
            if ((this.delRssOperationCompleted == null)) {
                this.delRssOperationCompleted = new System.Threading.SendOrPostCallback(this.OndelRssOperationCompleted);
            }
            this.InvokeAsync("delRss", new object[] {
                        id, key}, this.delRssOperationCompleted, userState);
        }
        
        private void OndelRssOperationCompleted(object arg) {
            if ((this.delRssCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delRssCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getFriendGroups", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FriendGroup[] getFriendGroups(string key) {
            object[] results = this.Invoke("getFriendGroups", new object[] {
                        key});
            return ((FriendGroup[])(results[0]));
        }
        
        /// <remarks/>
        public void getFriendGroupsAsync(string key) {
            this.getFriendGroupsAsync(key, null);
        }
        
        /// <remarks/>
        public void getFriendGroupsAsync(string key, object userState) {
            if ((this.getFriendGroupsOperationCompleted == null)) {
                this.getFriendGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFriendGroupsOperationCompleted);
            }
            this.InvokeAsync("getFriendGroups", new object[] {
                        key}, this.getFriendGroupsOperationCompleted, userState);
        }
        
        private void OngetFriendGroupsOperationCompleted(object arg) {
            if ((this.getFriendGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFriendGroupsCompleted(this, new getFriendGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addFriendGroup", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addFriendGroup(FriendGroup group, string key) {
            object[] results = this.Invoke("addFriendGroup", new object[] {
                        group, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addFriendGroupAsync(FriendGroup group, string key) {
            this.addFriendGroupAsync(group, key, null);
        }
        
        /// <remarks/>
        public void addFriendGroupAsync(FriendGroup group, string key, object userState) {
            if ((this.addFriendGroupOperationCompleted == null)) {
                this.addFriendGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddFriendGroupOperationCompleted);
            }
            this.InvokeAsync("addFriendGroup", new object[] {
                        group, key}, this.addFriendGroupOperationCompleted, userState);
        }
        
        private void OnaddFriendGroupOperationCompleted(object arg) {
            if ((this.addFriendGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addFriendGroupCompleted(this, new addFriendGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updateFriendGroup", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updateFriendGroup(FriendGroup group, string key) {
            this.Invoke("updateFriendGroup", new object[] {
                        group, key});
        }
        
        /// <remarks/>
        public void updateFriendGroupAsync(FriendGroup group, string key) {
            this.updateFriendGroupAsync(group, key, null);
        }
        
        /// <remarks/>
        public void updateFriendGroupAsync(FriendGroup group, string key, object userState) {
            if ((this.updateFriendGroupOperationCompleted == null)) {
                this.updateFriendGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateFriendGroupOperationCompleted);
            }
            this.InvokeAsync("updateFriendGroup", new object[] {
                        group, key}, this.updateFriendGroupOperationCompleted, userState);
        }
        
        private void OnupdateFriendGroupOperationCompleted(object arg) {
            if ((this.updateFriendGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateFriendGroupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/deleteFriendGroup", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteFriendGroup(int id, string key) {
            this.Invoke("deleteFriendGroup", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void deleteFriendGroupAsync(int id, string key) {
            this.deleteFriendGroupAsync(id, key, null);
        }
        
        /// <remarks/>
        public void deleteFriendGroupAsync(int id, string key, object userState) {
            if ((this.deleteFriendGroupOperationCompleted == null)) {
                this.deleteFriendGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteFriendGroupOperationCompleted);
            }
            this.InvokeAsync("deleteFriendGroup", new object[] {
                        id, key}, this.deleteFriendGroupOperationCompleted, userState);
        }
        
        private void OndeleteFriendGroupOperationCompleted(object arg) {
            if ((this.deleteFriendGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteFriendGroupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addFriend", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int addFriend(FriendInfo friendInfo, string key) {
            object[] results = this.Invoke("addFriend", new object[] {
                        friendInfo, key});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddFriend(FriendInfo friendInfo, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addFriend", new object[] {
                        friendInfo, key}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndaddFriend(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addFriendAsync(FriendInfo friendInfo, string key) {
            this.addFriendAsync(friendInfo, key, null);
        }
        
        /// <remarks/>
        public void addFriendAsync(FriendInfo friendInfo, string key, object userState) {
            if ((this.addFriendOperationCompleted == null)) {
                this.addFriendOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddFriendOperationCompleted);
            }
            this.InvokeAsync("addFriend", new object[] {
                        friendInfo, key}, this.addFriendOperationCompleted, userState);
        }
        
        private void OnaddFriendOperationCompleted(object arg) {
            if ((this.addFriendCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addFriendCompleted(this, new addFriendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/updateFriend", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updateFriend(FriendInfo friendInfo, string key) {
            this.Invoke("updateFriend", new object[] {
                        friendInfo, key});
        }
        
        /// <remarks/>
        public void updateFriendAsync(FriendInfo friendInfo, string key) {
            this.updateFriendAsync(friendInfo, key, null);
        }
        
        /// <remarks/>
        public void updateFriendAsync(FriendInfo friendInfo, string key, object userState) {
            if ((this.updateFriendOperationCompleted == null)) {
                this.updateFriendOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateFriendOperationCompleted);
            }
            this.InvokeAsync("updateFriend", new object[] {
                        friendInfo, key}, this.updateFriendOperationCompleted, userState);
        }
        
        private void OnupdateFriendOperationCompleted(object arg) {
            if ((this.updateFriendCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateFriendCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/deleteFriend", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteFriend(int id, string key) {
            this.Invoke("deleteFriend", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void deleteFriendAsync(int id, string key) {
            this.deleteFriendAsync(id, key, null);
        }
        
        /// <remarks/>
        public void deleteFriendAsync(int id, string key, object userState) {
            if ((this.deleteFriendOperationCompleted == null)) {
                this.deleteFriendOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteFriendOperationCompleted);
            }
            this.InvokeAsync("deleteFriend", new object[] {
                        id, key}, this.deleteFriendOperationCompleted, userState);
        }
        
        private void OndeleteFriendOperationCompleted(object arg) {
            if ((this.deleteFriendCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteFriendCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getMessageOfCurrentUser", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message[] getMessageOfCurrentUser(string key) {
            object[] results = this.Invoke("getMessageOfCurrentUser", new object[] {
                        key});
            return ((Message[])(results[0]));
        }
        
        /// <remarks/>
        public void getMessageOfCurrentUserAsync(string key) {
            this.getMessageOfCurrentUserAsync(key, null);
        }
        
        /// <remarks/>
        public void getMessageOfCurrentUserAsync(string key, object userState) {
            if ((this.getMessageOfCurrentUserOperationCompleted == null)) {
                this.getMessageOfCurrentUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMessageOfCurrentUserOperationCompleted);
            }
            this.InvokeAsync("getMessageOfCurrentUser", new object[] {
                        key}, this.getMessageOfCurrentUserOperationCompleted, userState);
        }
        
        private void OngetMessageOfCurrentUserOperationCompleted(object arg) {
            if ((this.getMessageOfCurrentUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMessageOfCurrentUserCompleted(this, new getMessageOfCurrentUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addMessage", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addMessage(Message msg, string key) {
            this.Invoke("addMessage", new object[] {
                        msg, key});
        }
        
        /// <remarks/>
        public void addMessageAsync(Message msg, string key) {
            this.addMessageAsync(msg, key, null);
        }
        
        /// <remarks/>
        public void addMessageAsync(Message msg, string key, object userState) {
            if ((this.addMessageOperationCompleted == null)) {
                this.addMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddMessageOperationCompleted);
            }
            this.InvokeAsync("addMessage", new object[] {
                        msg, key}, this.addMessageOperationCompleted, userState);
        }
        
        private void OnaddMessageOperationCompleted(object arg) {
            if ((this.addMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/delMessage", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void delMessage(int id, string key) {
            this.Invoke("delMessage", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void delMessageAsync(int id, string key) {
            this.delMessageAsync(id, key, null);
        }
        
        /// <remarks/>
        public void delMessageAsync(int id, string key, object userState) {
            if ((this.delMessageOperationCompleted == null)) {
                this.delMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OndelMessageOperationCompleted);
            }
            this.InvokeAsync("delMessage", new object[] {
                        id, key}, this.delMessageOperationCompleted, userState);
        }
        
        private void OndelMessageOperationCompleted(object arg) {
            if ((this.delMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/getTopicsByTime", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Topic[] getTopicsByTime(int uid, System.DateTime begin, System.DateTime end, string key) {
            object[] results = this.Invoke("getTopicsByTime", new object[] {
                        uid, begin, end, key});
            return ((Topic[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/addTopic", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addTopic(Topic topic, string key) {
            this.Invoke("addTopic", new object[] {
                        topic, key});
        }
        
        /// <remarks/>
        public void addTopicAsync(Topic topic, string key) {
            this.addTopicAsync(topic, key, null);
        }
        
        /// <remarks/>
        public void addTopicAsync(Topic topic, string key, object userState) {
            if ((this.addTopicOperationCompleted == null)) {
                this.addTopicOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTopicOperationCompleted);
            }
            this.InvokeAsync("addTopic", new object[] {
                        topic, key}, this.addTopicOperationCompleted, userState);
        }
        
        private void OnaddTopicOperationCompleted(object arg) {
            if ((this.addTopicCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTopicCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bookmarkservice.example/delTopic", RequestNamespace="http://www.bookmarkservice.example/", ResponseNamespace="http://www.bookmarkservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void delTopic(int id, string key) {
            this.Invoke("delTopic", new object[] {
                        id, key});
        }
        
        /// <remarks/>
        public void delTopicAsync(int id, string key) {
            this.delTopicAsync(id, key, null);
        }
        
        /// <remarks/>
        public void delTopicAsync(int id, string key, object userState) {
            if ((this.delTopicOperationCompleted == null)) {
                this.delTopicOperationCompleted = new System.Threading.SendOrPostCallback(this.OndelTopicOperationCompleted);
            }
            this.InvokeAsync("delTopic", new object[] {
                        id, key}, this.delTopicOperationCompleted, userState);
        }
        
        private void OndelTopicOperationCompleted(object arg) {
            if ((this.delTopicCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.delTopicCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
