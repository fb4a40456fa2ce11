/*
 * Decodes a digit code from a buffer holding one gray byte per pixel. The public entry remaps the
 * grays with up to six curves in turn. For each curve, the private overload quantizes the pixels
 * into five levels around the mean, scans rows for square finder patterns, keeps triples that form
 * a near isosceles right angle, puts the corner first and samples a 19×19 cell grid along the two
 * finder axes. That quantized [row, column] array, positive for dark and negative for light, is
 * the one state every helper reads. The first curve that yields a check-digit-valid, non-zero
 * 22-digit string wins; otherwise the result is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReadYQRCode
{
    /**
     * 国碼二維碼圖片二值化生成器
     */
    public class BitmapBinary
    {
        #region "public static string ConvertToStringByBytes(byte[] bitmapByte, int width, int height)"
        /// <summary>
        /// 圖像二值化
        /// </summary>
        public static string ConvertToStringByBytes(byte[] bitmapByte, int width, int height)
        {
            // Stays empty unless some pass produces an accepted code, so the caller gets an empty
            // string on failure.
            string temp = "";
            long totalPixel = 0;
            int pixelAvg = 0;
            #region
            // Only the first width*height bytes enter the mean, and masking with 255 keeps each
            // value in 0..255; the mean is used only by the pass 2 curve.
            for (int i = 0; i < width * height; i++)
            {
                totalPixel += (255 & bitmapByte[i]);
            }
            // Integer mean, e.g. bytes summing to 1,200,000 over 100×100 pixels give 120; a zero
            // width or height makes this a division by zero.
            pixelAvg = (int)(totalPixel / (width * height));
            #endregion

            // Six passes, each remapping the grays with a different curve before the same decode;
            // pass 0 hits the default branch and uses the raw values. The loop stops at the first
            // usable result, so the order of the curves decides which result wins when several
            // would succeed.
            for (int j = 0; j < 6; j++)
            {
                // A fresh buffer per pass keeps every curve working from the original bytes rather
                // than from the previous pass's output.
                int[] tempBitData = new int[bitmapByte.Length];
                for (int i = 0; i < bitmapByte.Length; i++)
                {
                    int grayVal = 255 & bitmapByte[i];
                    switch (j)
                    {
                        //基礎匹配度
                        case 1:
                            // Tiered curve: the darkest tones go to black, dim tones are halved,
                            // mid tones are kept or raised by 10 to 20 percent, and anything from
                            // 143 up goes white; e.g. 100 becomes 110 and 150 becomes 255.
                            if (grayVal < 31)
                            {
                                grayVal = 0;
                            }
                            else if (grayVal < 63)
                            {
                                grayVal = (int)(grayVal * 0.5);
                            }
                            else if (grayVal < 79)
                            {
                                grayVal = (int)(grayVal * 1.0);
                            }
                            else if (grayVal < 111)
                            {
                                grayVal = (int)(grayVal * 1.1);
                            }
                            else if (grayVal < 143)
                            {
                                grayVal = (int)(grayVal * 1.2);
                            }
                            else
                            {
                                grayVal = 255;
                            }
                            break;
                        //依據平均圖素進行提高
                        case 2:
                            // Two-level split at the raw image mean: e.g. with mean 120, gray 90
                            // drops to 15 while 130 becomes 255.
                            if (grayVal < pixelAvg)
                            {
                                grayVal = grayVal / 6;
                            }
                            else
                            {
                                grayVal = 255;
                            }
                            break;
                        //淺色部分增強
                        case 3:
                            // Brightening curve with multipliers from 1.0 to 1.5 by band; e.g. 40
                            // becomes 48 and 200 becomes 300, which the clamp below cuts to 255.
                            if (grayVal < 31)
                            {
                                grayVal = (int)(grayVal * 1.0);
                            }
                            else if (grayVal < 31)
                            {
                                grayVal = (int)(grayVal * 1.1);
                            }
                            else if (grayVal < 47)
                            {
                                grayVal = (int)(grayVal * 1.2);
                            }
                            else if (grayVal < 63)
                            {
                                grayVal = (int)(grayVal * 1.3);
                            }
                            else if (grayVal < 79)
                            {
                                grayVal = (int)(grayVal * 1.4);
                            }
                            else
                            {
                                grayVal = (int)(grayVal * 1.5);
                            }
                            break;
                        //中心處理1
                        case 4:
                            // Values under 126 are halved. Above that, grayVal / 255 is integer
                            // division, so the factor is 1 for everything but 255, which doubles
                            // to 510 and is clamped back. Pass 5 applies exactly the same curve.
                            if ((grayVal / 2) < 63)
                            {
                                grayVal = grayVal / 2;
                            }
                            else
                            {
                                grayVal = grayVal * (1 + (grayVal / 255));
                            }
                            break;
                        //中心處理2
                        case 5:
                            if ((grayVal / 2) < 63)
                            {
                                grayVal = grayVal / 2;
                            }
                            else
                            {
                                grayVal = grayVal * (1 + (grayVal / 255));
                            }
                            break;
                        default:
                            break;
                    }
                    // Clamp to 0..255, since curves 3 to 5 can push values past 255.
                    tempBitData[i] = (System.Math.Max(0, System.Math.Min(255, grayVal)));
                }
                // Decodes this pass through the int[] overload, whose non-empty result has already
                // passed the check digit.
                temp = ConvertToStringByBytes(tempBitData, width, height);
                // A string of 22 zeros also satisfies the check digit, because the weighted sum of
                // zeros is 0, so it is rejected here and the next curve is tried.
                if (!string.IsNullOrEmpty(temp) && !temp.Equals("0000000000000000000000"))
                {
                    break;
                }
                // Reset so that a failing last pass returns an empty string rather than a rejected
                // result.
                temp = string.Empty;
            }
            return temp;
        }
        #endregion

        #region "private static string ConvertToStringByBytes(int[] tempBitData, int biWidth, int biHeight)"
        /// <summary>
        /// 圖像二值化
        /// </summary>
        private static string ConvertToStringByBytes(int[] tempBitData, int biWidth, int biHeight)
        {
            string code = string.Empty;
            long total = 0;
            int avg = 0;
            //得到灰度平均值
            for (int j = 0; j < (biWidth * biHeight); j++)
            {
                total += tempBitData[j];
            }
            // This is the mean of the remapped values, not the raw mean computed in the public
            // method.
            avg = (int)(total / (biWidth * biHeight));
            // Quantized image indexed [row, column]; every helper treats positive levels as dark,
            // negative as light and 0 as in between.
            int[,] pixels_temp = new int[biHeight, biWidth];

            for (int PosH = 0; PosH < biHeight; PosH++)
            {
                for (int PosW = 0; PosW < biWidth; PosW++)
                {
                    // Five levels relative to the mean, e.g. avg 160 gives: above 160 → -2,
                    // 121..160 → -1, 101..120 → 0, 41..100 → 1, and 40 or less → 2.
                    if (tempBitData[(PosH * biWidth) + PosW] > avg)
                    {
                        pixels_temp[PosH, PosW] = -2;
                    }
                    else if (tempBitData[(PosH * biWidth) + PosW] > ((avg * 3) / 4))
                    {
                        pixels_temp[PosH, PosW] = -1;
                    }
                    else if (tempBitData[(PosH * biWidth) + PosW] > ((avg * 5) / 8))
                    {
                        pixels_temp[PosH, PosW] = 0;
                    }
                    else if (tempBitData[(PosH * biWidth) + PosW] > (avg / 4))
                    {
                        pixels_temp[PosH, PosW] = 1;
                    }
                    else
                    {
                        pixels_temp[PosH, PosW] = 2;
                    }
                }
            }

            List<CommonStruct.POINT_CENTER> list = getCenterPointList(pixels_temp, biWidth, biHeight);

            // Fewer than three finder centers cannot form a triple, so no decode is attempted.
            if (list.Count < 3)
            {
                return code;
            }

            // getCenterPointList returns either exactly three centers or whole triples from its
            // noise filter, so taking three per step stays within the list.
            int i = 0;
            while (i < list.Count)
            {
                List<CommonStruct.POINT_CENTER> ts = new List<CommonStruct.POINT_CENTER>();
                ts.Add(list[i++]);
                ts.Add(list[i++]);
                ts.Add(list[i++]);
                // Each triple is reordered so its corner comes first, then sampled; the first
                // triple that decodes to a non-empty string wins.
                code = getInfByYQRList(reorderList(ts), pixels_temp);
                if (code != null && !code.Equals(""))
                {
                    break;
                }
            }

            return code;
        }
        #endregion

        #region "private static List<CommonStruct.POINT_CENTER> getCenterPointList(int[,] pixels_temp, int biWidth, int biHeight)"
        /// <summary>
        /// 獲取二值化，截取後的圖片資料，資料為POINT_CENTER的列表 
        /// </summary>
        private static List<CommonStruct.POINT_CENTER> getCenterPointList(int[,] pixels_temp, int biWidth, int biHeight)
        {
            // Receives how many pixels GetPointCenter scanned past x, so the row scan can skip
            // over them.
            int offset = 0;
            List<CommonStruct.POINT_CENTER> tempList = new List<CommonStruct.POINT_CENTER>();               //去噪聲之前資料
            List<CommonStruct.POINT_CENTER> finalList = new List<CommonStruct.POINT_CENTER>();              //去噪聲之後資料
            //歷遍全部圖像
            for (int y = 0; y < biHeight; y++)
            {
                //歷遍全部圖像
                for (int x = 0; x < biWidth; x++)
                {
                    // A measurement starts on a dark pixel, or on a middle-level pixel that is
                    // directly followed by a dark one.
                    if (pixels_temp[y, x] > 0 || pixels_temp[y, x] == 0 && x + 1 < biWidth && pixels_temp[y, x + 1] > 0)
                    {
                        // Pixels inside the area of a finder already found are skipped, so the
                        // same finder is not measured again from a lower row.
                        if (!IsInPointCenterArea(tempList, x, y))
                        {
                            CommonStruct.POINT_CENTER pc = GetPointCenter(pixels_temp, x, y, out offset);
                            // GetPointCenter returns a zeroed struct on rejection, so x == 0 means
                            // no finder; an accepted center has x of at least 1 because the run is
                            // at least 3 wide.
                            if (pc.x != 0)
                            {
                                tempList.Add(pc);
                            }
                            // offset is at least 0 because the first scanned pixel never ends the
                            // scan; together with the loop's own x++, scanning resumes just past
                            // the measured run.
                            x += offset;
                        }
                    }
                }
            }

            //對圖片中的噪點做處理
            if (tempList.Count > 3)
            {
                // With more than three candidates, each one is tried as the right-angle corner of
                // a triple; any triple found is appended, and candidates that belong to no such
                // triple are dropped as noise.
                for (int h = 0; h < tempList.Count; h++)
                {
                    List<CommonStruct.POINT_CENTER> temList = getRealCenterPoint(tempList, h);
                    if (temList != null)
                    {
                        finalList.AddRange(temList);
                    }
                }
            }
            else
            {
                // Three or fewer candidates are kept as they are, without the geometric check.
                finalList.AddRange(tempList);
            }
            return finalList;
        }
        #endregion

        #region "private static List<CommonStruct.POINT_CENTER> getRealCenterPoint(List<CommonStruct.POINT_CENTER> list, int position)"
        /// <summary>
        /// getRealCenterPoint
        /// </summary>
        private static List<CommonStruct.POINT_CENTER> getRealCenterPoint(List<CommonStruct.POINT_CENTER> list, int position)
        {
            // Stays null when position is not the corner of any matching triple.
            List<CommonStruct.POINT_CENTER> realCenterPoint = null;
            List<double> distanceList = new List<double>();
            for (int i = 0; i < list.Count; i++)
            {
                double tempDistance = 0;
                // Squared distances are kept only inside a band set by this finder's width. With
                // width 14 and YQR_WIDTH 19, uint division gives (7·19)² = 17689 and (3·19)² =
                // 3249, i.e. 57 to 133 pixels. Anything outside the band, and the point itself, is
                // stored as 0.
                if (i != position)
                {
                    double dx = ((list[position].x - list[i].x) * (list[position].x - list[i].x));
                    double dy = ((list[position].y - list[i].y) * (list[position].y - list[i].y));
                    tempDistance = dx + dy;
                    if ((System.Math.Pow(list[position].width / 2 * CommonConst.YQR_WIDTH, 2)) < tempDistance || (System.Math.Pow(list[position].width / 4 * CommonConst.YQR_WIDTH, 2)) > tempDistance)
                    {
                        tempDistance = 0;
                    }
                }
                distanceList.Add(tempDistance);
            }
            // Looks for two neighbours at about the same distance (ratio between 0.8 and 1.2)
            // whose mutual squared distance is about the sum of their two squared distances, i.e.
            // a near isosceles right angle at position. A zeroed entry as divisor gives infinity
            // and fails the ratio test.
            for (int i = 0; i < distanceList.Count; i++)
            {
                double dis = distanceList[i];
                if (dis.Equals(0))
                {
                    continue;
                }
                if ((System.Math.Pow(list[position].width / 2 * CommonConst.YQR_WIDTH, 2)) < dis)
                {
                    continue;
                }
                for (int j = i + 1; j < distanceList.Count; j++)
                {
                    if ((dis / distanceList[j] > 0.8) && (dis / distanceList[j] < 1.2))
                    {
                        double xyDis = ((list[i].x - list[j].x) * (list[i].x - list[j].x)) + ((list[i].y - list[j].y) * (list[i].y - list[j].y));
                        if (xyDis / (dis + distanceList[j]) > 0.8 && xyDis / (dis + distanceList[j]) < 1.2)
                        {
                            // The three points are returned in ascending list index, not with the
                            // corner first; reorderList works out the corner afterwards.
                            realCenterPoint = new List<CommonStruct.POINT_CENTER>(3);
                            if (position < i)
                            {
                                realCenterPoint.Add(list[position]);
                                realCenterPoint.Add(list[i]);
                                realCenterPoint.Add(list[j]);
                            }
                            else
                            {
                                realCenterPoint.Add(list[i]);
                                if (position < j)
                                {
                                    realCenterPoint.Add(list[position]);
                                    realCenterPoint.Add(list[j]);
                                }
                                else
                                {
                                    realCenterPoint.Add(list[j]);
                                    realCenterPoint.Add(list[position]);
                                }
                            }
                            return realCenterPoint;
                        }
                    }
                }
            }
            return realCenterPoint;
        }
        #endregion


        #region "private static List<CommonStruct.POINT_CENTER> reorderList(List<CommonStruct.POINT_CENTER> list)"
        /// <summary>
        /// Finds which of the three finders is the right-angle corner and returns [corner, leg end,
        /// leg end, computed fourth point].
        /// </summary>
        private static List<CommonStruct.POINT_CENTER> reorderList(List<CommonStruct.POINT_CENTER> list)
        {
            List<CommonStruct.POINT_CENTER> resultList = new List<CommonStruct.POINT_CENTER>(3);
            // s12 is the squared p0–p1 distance, and s13 is the squared p1–p2 distance.
            double s12 = (System.Math.Pow((double)list[1].x - (double)list[0].x, 2) + System.Math.Pow((double)list[1].y - (double)list[0].y, 2));
            double s13 = (System.Math.Pow((double)list[2].x - (double)list[1].x, 2) + System.Math.Pow((double)list[2].y - (double)list[1].y, 2));
            // Roughly equal sides around p1 make p1 the corner; the coordinate tests below only
            // decide which neighbour goes second.
            if ((s12 / s13) > 0.8 && (s12 / s13) < 1.2)
            {
                if (list[0].x >= list[1].x && list[0].y < list[1].y)
                {
                    resultList.Add(list[1]);
                    resultList.Add(list[0]);
                    resultList.Add(list[2]);
                }
                else
                {
                    if (list[0].x < list[1].x && list[0].y < list[1].y && list[2].x >= list[1].x && (list[2].x + list[0].x) > (2 * list[1].x))
                    {
                        resultList.Add(list[1]);
                        resultList.Add(list[0]);
                        resultList.Add(list[2]);
                    }
                    else
                    {
                        resultList.Add(list[1]);
                        resultList.Add(list[2]);
                        resultList.Add(list[0]);
                    }
                }
            }
            else
            {
                // Otherwise the longer side is the hypotenuse: a longer p1–p2 puts the corner at
                // p0, and a longer p0–p1 puts it at p2.
                if (s13 > s12)
                {
                    // The coordinate tests fix the order of the two legs, which decides which axis
                    // getInfByYQRList steps along with i and which with j.
                    if ((list[2].x < list[1].x) && (list[2].y > list[1].y))
                    {
                        resultList.Add(list[0]);
                        resultList.Add(list[1]);
                        resultList.Add(list[2]);
                    }
                    else
                    {
                        resultList.Add(list[0]);
                        resultList.Add(list[2]);
                        resultList.Add(list[1]);
                    }
                }
                else
                {
                    if ((list[1].x > list[0].x) && (list[1].y >= list[0].y))
                    {
                        resultList.Add(list[2]);
                        resultList.Add(list[0]);
                        resultList.Add(list[1]);
                    }
                    else
                    {
                        resultList.Add(list[2]);
                        resultList.Add(list[1]);
                        resultList.Add(list[0]);
                    }
                }
            }
            // D completes the parallelogram as p2 + p1 − p0 and copies the corner's size; e.g.
            // corner (100,100) with (260,100) and (100,260) gives (260,260).
            CommonStruct.POINT_CENTER D = new CommonStruct.POINT_CENTER();
            D.width = resultList[0].width;
            D.height = resultList[0].height;
            D.x = resultList[2].x + resultList[1].x - resultList[0].x;
            D.y = resultList[2].y + resultList[1].y - resultList[0].y;
            resultList.Add(D);      //  將三點矩陣變成四點矩陣
            return resultList;
        }
        #endregion

        #region "private static string getInfByYQRList(List<CommonStruct.POINT_CENTER> list, int[,] pixels_temp)"
        /// <summary>
        /// 透過存有定位點圖形中心位置資料的POINT_CENTER清單，把每一個定位點內的資訊解出來  
        /// </summary>
        private static string getInfByYQRList(List<CommonStruct.POINT_CENTER> list, int[,] pixels_temp)
        {
            int pixX = 0;
            int pixY = 0;
            // Cell grid indexed [row j, column i], filled with 0 for black and 255 for white.
            int[,] tempArray = new int[CommonConst.YQR_HEIGHT, CommonConst.YQR_WIDTH];
            try
            {
                // The uint difference is cast back to int, so a point left of or above the corner
                // gives a negative step.
                uint lenPosition = (list[1].x - list[0].x);
                int lenHorizontal = (int)(list[1].y - list[0].y);
                // 16 is the cell distance between finder centers: finders are drawn around cell 1
                // of blocks 0 and 4, which are cells 1 and 17. Dividing each finder vector by 16
                // gives the per-cell step along that axis.
                float lenYQR_X = (((int)lenPosition) / 16.0f);
                float lenYQR_Y_H = (lenHorizontal / 16.0f);
                int tempLen = (int)(list[2].x - list[0].x);
                uint lenVertical = (list[2].y - list[0].y);
                float lenYQR_Y_W = (tempLen / 16.0f);
                float lenYQR_Y_V = (((int)lenVertical) / 16.0f);
                // Pixel length of one cell along the first axis, used as the sampling window size;
                // e.g. a 160-pixel vector gives 10.
                int checkPixel = (int)(System.Math.Sqrt(System.Math.Pow((int)lenPosition, 2) + System.Math.Pow(lenHorizontal, 2))) / 16;
                for (int j = 0; j < CommonConst.YQR_WIDTH; j++)
                {
                    for (int i = 0; i < CommonConst.YQR_WIDTH; i++)
                    {
                        // Cell (i, j) lies at corner + (i−1)·u + (j−1)·v, with −1 because the
                        // corner finder's center is cell 1. Example: corner (100,100), u = (10,0),
                        // v = (0,10): cell (2,0) samples (110,90).
                        pixX = (int)(list[0].x + System.Math.Round((double)((j - 1) * lenYQR_Y_W + (i - 1) * lenYQR_X), 0));
                        pixY = (int)(list[0].y + System.Math.Round((double)((i - 1) * lenYQR_Y_H + (j - 1) * lenYQR_Y_V), 0));
                        // Odd rows and columns are spacer cells and are set white without
                        // sampling; only even cells carry bits.
                        if ((i % 2 == 1) || (j % 2 == 1))
                        {
                            tempArray[j, i] = 255;
                        }
                        else
                        {
                            if (IsPositionBlack(pixels_temp, pixX, pixY, checkPixel))
                            {
                                tempArray[j, i] = 0;
                            }
                            else
                            {
                                tempArray[j, i] = 255;
                            }
                        }
                    }
                }

                return GetBinaryDataByByteList(tempArray);
           }
            catch
            {
                // Any exception while sampling or decoding makes this triple yield an empty
                // string, so the caller moves on to the next triple.
                return string.Empty;
            }
        }
        #endregion
       

        #region "private static bool IsPositionBlack(int[,] pixels_temp, int pixX, int pixY, int checkPixel)"
        /// <summary>
        /// 判斷一個圖素點是否為“黑色”的
        /// </summary>
        private static bool IsPositionBlack(int[,] pixels_temp, int pixX, int pixY, int checkPixel)
        {
            // Sums the dark levels (1 or 2) in a square window around (pixX, pixY) and calls the
            // point black when the sum passes a small threshold.
            bool result = false;
            int tempTotal = 0;
            int temp = checkPixel;
            // The window size is normally checkPixel. It is 1 pixel for images under 50 rows or a
            // non-positive checkPixel, and 3 pixels for images under 100 rows.
            if (pixels_temp.GetLength(0) < 50 || checkPixel <= 0)
            {
                temp = 1;
            }
            else if (pixels_temp.GetLength(0) < 100)
            {
                temp = 3;
            }
            // A window that would run past any image edge is reported as white rather than read.
            if ((pixY - temp / 2) < 0 || (pixX - temp / 2) < 0 || ((pixY + temp) > pixels_temp.GetLength(0)) || ((pixX + temp) > pixels_temp.GetLength(1)))
            {
                return result;
            }
            for (int i = 0; i < temp; i++)
            {
                for (int j = 0; j < temp; j++)
                {
                    if (pixels_temp[pixY - temp / 2 + i, pixX - temp / 2 + j] > 0)
                    {
                        tempTotal += pixels_temp[pixY - temp / 2 + i, pixX - temp / 2 + j];
                    }
                }
            }
            // When the window is larger than checkPixel, a sum above checkPixel / 2 is also
            // enough; e.g. checkPixel 1 with window 3 accepts any dark pixel.
            if ((checkPixel < temp) && (tempTotal > checkPixel / 2))
            {
                result = true;
            }
            // Example: window 10 needs a dark sum above 5, such as three pixels at level 2; window
            // 3, as GetPointCenter passes it, needs a sum above 1.
            if (tempTotal > (temp / 2))
            {
                result = true;
            }
            return result;
        }

        #endregion

        #region "private static string GetBinaryDataByByteList(int[,] byteData)"
        /// <summary>
        /// 根据2值化后的数据生成BinaryString  
        /// </summary>
        private static string GetBinaryDataByByteList(int[,] byteData)
        {
            string binaryData = string.Empty;
            string strInf = string.Empty;
            //1 
            for (int i = 0; i < CommonConst.YQR_HEIGHT; i += 4)
            {
                for (int j = 0; j < CommonConst.YQR_WIDTH; j += 4)
                {
                    //1
                    if (byteData[i, j] == 255)
                    {
                        binaryData += "0";
                    }
                    else
                    {
                        binaryData += "1";
                    }
                    //2
                    if (byteData[i, j + 2] == 255)
                    {
                        binaryData += "0";
                    }
                    else
                    {
                        binaryData += "1";
                    }
                    //3
                    if (byteData[i + 2, j] == 255)
                    {
                        binaryData += "0";
                    }
                    else
                    {
                        binaryData += "1";
                    }
                    //4
                    if (byteData[i + 2, j + 2] == 255)
                    {
                        binaryData += "0";
                    }
                    else
                    {
                        binaryData += "1";
                    }
                }
            }
            //2
            for (int i = 0; i < CommonConst.YQR_DATA_MAX * 4; i += 4)
            {
                // Each 4-bit group is one digit, and values of 10 or more are dropped. This
                // removes the three finder blocks, whose four sampled cells are all black (1111 =
                // 15), leaving 22 digits from a clean read.
                int iValue = Convert.ToInt32(binaryData.Substring(i, 4), 2);
                if (iValue < 10)
                {
                    strInf += iValue.ToString();
                }
            }
            //3
            if (CommonUtil.CheckYQRCode(strInf))
            {
                strInf = CommonUtil.EditYQRCode(strInf);
            }
            else
            {
                strInf = string.Empty;
            }
            return strInf;
        }
        #endregion

        #region "private static bool IsInPointCenterArea(List<CommonStruct.POINT_CENTER> list, int x, int y)"
        /// <summary>
        /// 判断当前点位是否在已经获取中心点区域范围内
        /// </summary>
        private static bool IsInPointCenterArea(List<CommonStruct.POINT_CENTER> list, int x, int y)
        {
            // A point is inside when x lies within [cx − 2w, cx + w + 2] and y within [cy − 2h, cy
            // + 2h] of any stored center; e.g. center (215,115) with w = h = 30 covers x 155..247
            // and y 55..175. The int/uint mix is evaluated as long, so nothing wraps.
            bool result = false;
            for (int i = 0; i < list.Count; i++)
            {
                if ((((x + (list[i].width * 2)) >= list[i].x) && (x <= (list[i].x + list[i].width + 2))) && (((y + (list[i].height * 2)) >= list[i].y) && (y <= (list[i].y + (list[i].height * 2)))))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion

        #region "private static CommonStruct.POINT_CENTER GetPointCenter(int[,] pixels, int x, int y, out int offset)"
        /// <summary>
        /// 获取该区域内定位点的中心坐标，宽度，高度
        /// </summary>
        private static CommonStruct.POINT_CENTER GetPointCenter(int[,] pixels, int x, int y, out int offset)
        {
            // A default, all-zero result signals rejection to getCenterPointList.
            CommonStruct.POINT_CENTER result = new CommonStruct.POINT_CENTER();
            // Starts at −1 and rises once per scanned in-bounds pixel, so it ends as the count of
            // pixels scanned beyond x.
            offset = -1;
            // A run may span at most a fifth of the image plus one pixel, and must be at least
            // max(3, size / 100) long.
            int maxXLength = pixels.GetLength(1) / 5 + 1;
            int maxYLength = pixels.GetLength(0) / 5 + 1;
            int minXLength = pixels.GetLength(1) / 100 < 3 ? 3 : pixels.GetLength(1) / 100;
            int minYLength = pixels.GetLength(0) / 100 < 3 ? 3 : pixels.GetLength(0) / 100;
            int countX = 0;
            int countY = 0;
            int blackTemp = 0;
            int whiteTemp = 0;
            // Horizontal run: dark pixels are counted, and up to two middle-level pixels are
            // bridged and added only if a dark one follows. A light pixel or a third middle one
            // ends the run. Example: levels 1,1,0,0,1,−2 give countX 5 and offset 4.
            for (int i = 0; i < maxXLength; i++)
            {
                if (x + i < pixels.GetLength(1))
                {
                    if (pixels[y, x + i] > 0)
                    {
                        if (blackTemp > 0)
                        {
                            countX += blackTemp;
                            blackTemp = 0;
                        }
                        countX++;
                    }
                    else
                    {
                        if (pixels[y, x + i] != 0)
                        {
                            break;
                        }
                        else
                        {
                            blackTemp++;
                            if (blackTemp > 2)
                            {
                                break;
                            }
                        }
                    }
                    offset++;
                }
            }
            // Rejects runs too short to be a finder or reaching past the right edge.
            if (countX < minXLength || (x + countX) > pixels.GetLength(1))
            {
                return result;
            }
            // Vertical run, measured down the column one sixth into the horizontal run (inside the
            // finder's left ring) with the same bridging rule.
            for (int i = 0; i < maxYLength; i++)
            {
                if (y + i < pixels.GetLength(0))
                {
                    if (pixels[y + i, x + countX / 6] > 0)
                    {
                        countY++;
                        if (whiteTemp > 0)
                        {
                            countY += whiteTemp;
                            whiteTemp = 0;
                        }
                    }
                    else
                    {
                        if (pixels[y + i, x + countX / 6] != 0)
                        {
                            break;
                        }
                        else
                        {
                            whiteTemp++;
                            if (whiteTemp > 2)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // When that column differs from x, the column at x itself is measured too, and the
            // longer run is kept.
            if (countX / 6 > 0)
            {
                int tempCount = 0;
                whiteTemp = 0;
                for (int i = 0; i < maxYLength; i++)
                {
                    if (y + i < pixels.GetLength(0))
                    {
                        if (pixels[y + i, x] > 0)
                        {
                            tempCount++;
                            if (whiteTemp > 0)
                            {
                                tempCount += whiteTemp;
                                whiteTemp = 0;
                            }
                        }
                        else
                        {
                            if (pixels[y + i, x] != 0)
                            {
                                break;
                            }
                            else
                            {
                                whiteTemp++;
                                if (whiteTemp > 2)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                if (tempCount > countY)
                {
                    countY = tempCount;
                }
            }
            if (countY < minYLength || (y + countY) > pixels.GetLength(0))
            {
                return result;
            }
            // Runs must be roughly square, each side at least 0.7 of the other; e.g. a run 30 wide
            // needs a height of 21 or more.
            if (countY < (countX * 0.7))
            {
                return result;
            }
            if (countX < (countY * 0.7))
            {
                return result;
            }
            try
            {
                // Verification requires a light center, meaning its own level or its 3×3 sum is
                // negative. It also requires the eight ring points at 1/6 and 5/6 of the width and
                // height to be black. Example: x 200, y 100 with 30×30 gives center (215,115) and
                // ring samples at x 205/225 and y 105/125.
                if ((pixels.GetLength(1) >= ((x + (countX * 5 / 6)) + 1)) && (pixels.GetLength(0) >= ((y + (countY * 5 / 6)) + 1)))
                {
                    if ((pixels[y + (countY / 2), x + (countX / 2)] < 0) || GetDataOfCenterPoint(pixels, (y + (countY / 2)), (x + (countX / 2))))
                    {
                        if (((x + ((countX * 5) / 6)) < pixels.GetLength(1)) && ((y + ((countY * 5) / 6)) < pixels.GetLength(0)) && IsPositionBlack(pixels, x + (countX / 6), y + (countY / 2), 3) && IsPositionBlack(pixels, x + ((countX * 5) / 6), y + (countY / 2), 3) && IsPositionBlack(pixels, x + (countX / 2), y + (countY / 6), 3) && IsPositionBlack(pixels, x + (countX / 2), y + ((countY * 5) / 6), 3) && IsPositionBlack(pixels, x + (countX / 6), y + (countY / 6), 3) && IsPositionBlack(pixels, x + (countX / 6), y + ((countY * 5) / 6), 3) && IsPositionBlack(pixels, x + ((countX * 5) / 6), y + (countY / 6), 3) && IsPositionBlack(pixels, x + ((countX * 5) / 6), y + ((countY * 5) / 6), 3))
                        {
                            // The center is the run midpoint, and width and height are the run
                            // lengths, which later size the bands in getRealCenterPoint and
                            // IsInPointCenterArea.
                            result.x = (uint)(x + (countX / 2));
                            result.y = (uint)(y + (countY / 2));
                            result.width = (uint)countX;
                            result.height = (uint)countY;
                        }
                    }
                }
            }
            catch
            {
                // Any exception leaves the zero result, which the caller drops.
                return result;
            }
            return result;
        }
        #endregion

        #region "private static bool GetDataOfCenterPoint(int[,] pixels, int y, int x)"
        /// <summary>
        /// 获取二维数组內指定点的总和的值 
        /// </summary>
        private static bool GetDataOfCenterPoint(int[,] pixels, int y, int x)
        {
            // Returns false when the point is on the last row or column; otherwise it returns true
            // when the 3×3 neighbourhood sum is negative, i.e. mostly light.
            bool result = false;
            if (pixels.GetLength(0).CompareTo(y + 1) < 0) { return result; }
            if (pixels.GetLength(1).CompareTo(x + 1) < 0) { return result; }
            if (((((((pixels[y - 1, x - 1] + pixels[y - 1, x]) + pixels[y - 1, x + 1]) + pixels[y, x - 1]) + pixels[y, x]) + pixels[y, x + 1]) + pixels[y + 1, x - 1]) + pixels[y + 1, x] + pixels[y + 1, x + 1] < 0)
            {
                result = true;
            }
            return result;
        }
        #endregion
    }
}
