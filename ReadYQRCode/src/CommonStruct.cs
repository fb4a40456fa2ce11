using System;

namespace ReadYQRCode
{
    /**
     * BMP文件内部结构
     */
    public class CommonStruct
    {
        #region "‘BitmapFileHeader’ struct 位图文件头信息"
        // 位图文件头信息
        public struct BITMAPFILEHEADER
        {
            /// <summary>
            /// 位图类型，应该是“BM”
            /// </summary>
            public UInt16 bfType;

            /// <summary>
            /// 位图文件的大小，以字节为单位
            /// </summary>
            public UInt32 bfSize;

            /// <summary>
            /// 位图文件保留字，必须为0
            /// </summary>
            public UInt16 bfReserved1;

            /// <summary>
            /// 位图文件保留字，必须为0
            /// </summary>
            public UInt16 bfReserved2;

            /// <summary>
            /// 位图数据区相对文件开始的偏移量，以字节为单位
            /// </summary>
            public UInt32 bfOffBits;

            //bitmpFileHeader可以理解为一个文件的头部
        }
        #region "Explain - 位图文件结构"
        // 
        //  位图中每种色彩（颜色分量）都占据了1个字节，一共3个字节，红绿蓝分量各占一个字节。
        // 
        //  WORD bfType;// 位图文件类型，必须是0x424D，即字符“BM”

        //  DWORD bfSize;// 位图文件大小，包括39~42字节

        //  WORD bfReserved1;// 位图文件保留字，必须为0

        //  WORD bfReserved2;// 位图文件保留字，必须为0

        //  DWORD bfOffBits;// 位图数据块的起始位置，以相对于位图文件头的偏移量表示，以字节为单位

        //  DWORD biSize;// 本结构大小

        //  DWORD biWidth;// 位图宽度，以像素为单位

        //  DWORD biHeight;// 位图高度，以像素为单位

        //  WORD biPlanes;// 目标设备级别，必须是1

        //  WORD biBitCount;// 表示颜色时要用到的位数，常用的值为1（黑白二色图）, 4（16 色图），8（256 色）, 24（16 位位图）, 32（32 位增强型真彩色图）, 48（48 位真彩图）或64（64 位增强型真彩色图）

        //  DWORD biCompression;// 位图压缩类型，必须是0（不压缩）

        //  DWORD biSizeImage;// 位图的大小，以字节为单位

        //  DWORD biXPelsPerMeter;// 位图水平分辨率，每米像素数

        //  DWORD biYPelsPerMeter;// 位图垂直分辨率，每米像素数

        //  DWORD biClrUsed;// 位图实际使用的颜色表中的颜色数     

        //  DWORD biClrImportant;// 位图显示过程中重要的颜色数
        #endregion
        #endregion

        #region "‘BitmapInfoHeader’ struct 位图文件信息头"
        // 位图文件信息头
        public struct BITMAPINFOHEADER
        {
            /// <summary>
            /// 本结构所占用字节数
            /// </summary>
            public UInt32 biSize;
            /// <summary>
            /// 位图的宽度，以像素为单位
            /// </summary>
            public Int32 biWidth;
            /// <summary>
            /// 位图的高度，以像素为单位
            /// </summary>
            public Int32 biHeight;
            /// <summary>
            /// 目标设备的级别，必须是1
            /// </summary>
            public UInt16 biPlanes;
            /// <summary>
            /// 表示颜色时用到的位数，常用的值为 1（黑白二色）, 4（16 色）, 8（256 色）, 24（16 位色）, 32（32 位色）, 48（48 位色）, 64（64 位色）
            /// </summary>
            public UInt16 biBitCount;
            // 压缩方式，可以是0（不压缩）, 1（BI_RLE8 压缩类型）或2（BI_RLE4 压缩类型）
            public UInt32 biCompression;
            /// <summary>
            /// 位图的大小，以字节为单位
            /// </summary>
            public UInt32 biSizeImage;
            /// <summary>
            /// 位图水平分辨率，每米像素数
            /// </summary>
            public Int32 biXPelsPerMeter;
            /// <summary>
            /// 位图垂直分辨率，每米像素数
            /// </summary>
            public Int32 biYPelsPerMeter;
            /// <summary>
            /// 位图实际使用的颜色表中的颜色数
            /// </summary>
            public UInt32 biClrUsed;
            /// <summary>
            /// 位图显示过程中重要的颜色数
            /// </summary>
            public UInt32 biClrImportant;

            //  btmpInfoHeader可以理解为一个图像的参数；
        }
        #endregion

        #region "‘POINT_CENTER’ struct 定位点讯息"
        /// <summary>
        /// 获取/更新定位点讯息
        /// </summary> 
        public struct POINT_CENTER
        {
            /// <summary>
            /// 继承的X坐标
            /// </summary>
            public uint x;
            /// <summary>
            /// 继承的Y坐标
            /// </summary>
            public uint y;
            /// <summary>
            /// 高度
            /// </summary>
            public uint height;
            /// <summary>
            /// 宽度
            /// </summary>
            public uint width;
        }
        #endregion
    }

}
