namespace TordaVik
{
    /// <summary>
    /// Each field holds the spreadsheet column index where that product attribute is read during
    /// import.
    /// </summary>
    public struct execlStruct
    {
        public int  //表内标号
            spmc;    //商品名称
        public int  //表内标号
            sptm;    //条形码
        public int  //表内标号
            sphh;    //货号
        public int  //表内标号
            spgg;    //商品规格
        public int  //表内标号
            spdl;    //商品大类
        public int  //表内标号
            spdw;    //商品单位
        public int  //表内标号
            spjj;    //商品进价
        public int  //表内标号
            spsl;    //商品数量
        public int  //表内标号
            splsj;   //零售价
        public int  //表内标号
            hyj1;    //会员价1
        public int  //表内标号
            spkh;    //卡号
        /// <summary>
        /// spsize and sppp carry no original comment but are column indexes like the rest.
        /// </summary>
        public int  //表内标号
            spsize;  
        public int
            sppp;

    }
}
