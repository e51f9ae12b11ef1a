namespace velveTo.Entities
{
    /// <summary>
    /// _name is the text shown to the user and _preurl is used when searching; both are stored
    /// exactly as given.
    /// </summary>
    class SearchEngine
    {
        public string _name;
        public string _preurl;
        /// <summary>
        /// 自定义的搜索引擎类, _name 用于显示 _preurl用于搜索
        /// </summary>
        /// <param name="name"></param>
        /// <param name="preurl"></param>
        public SearchEngine(string name, string preurl)
        {
            _name = name;
            _preurl = preurl;
        }
    }
}
