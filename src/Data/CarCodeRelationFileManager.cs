/*
 * Keeps a file of car code and car name pairs. Create rebuilds it from scratch by reading one pair
 * from every .aif file under the recording data folder. Add reads the current file and appends
 * pairs taken from drive data. Both end by overwriting the whole file, and duplicate detection in
 * both depends on how CarCodeRelation defines equality.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TaltaNia.Data
{
    public class CarCodeRelationFileManager
    {
        //------------------------------------------------------------------------
        /// <summary>
        /// リレーションファイル作成
        /// </summary>
        //------------------------------------------------------------------------
        public static void Create()
        {
            try
            {
                Log.MethodStart();

                // Subfolders are searched too. Distinct collapses pairs that occur in several
                // files, so ten recordings of the same car give one entry.
                List<CarCodeRelation> carCodeRelationList =
                    Directory.EnumerateFiles(ConfigData.Settings.Path.RecDataFolderFullPath, "*.aif", SearchOption.AllDirectories)
                             .Select(t => OptionDataReader.GetCarCodeRelation(t))
                             .Distinct()
                             .ToList();

                // The list replaces the file's whole content, so a pair found only in the old file
                // and in no current .aif file disappears.
                CarCodeRelationFileAccessor.Write(Constants.Files.CarCodeRelationFilePath, carCodeRelationList);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// リレーションファイル更新
        /// </summary>
        //------------------------------------------------------------------------
        public static void Add(List<DriveData> driveDataList)
        {
            try
            {
                Log.MethodStart();

                List<CarCodeRelation> OldRelationList = CarCodeRelationFileAccessor.Read(Constants.Files.CarCodeRelationFilePath);

                //マスターになければ追加
                foreach (DriveData driveData in driveDataList)
                {
                    // Entries without a car name are skipped; the car code is not checked.
                    if (driveData.OptionData.CarName != null)
                    {
                        CarCodeRelation carCodeRelation = new CarCodeRelation() { CarCode = driveData.OptionData.CarCode, CarName = driveData.OptionData.CarName };
                        // Contains also sees pairs added earlier in this loop, so a car that
                        // appears several times in driveDataList is added only once.
                        if (!OldRelationList.Contains(carCodeRelation))
                        {
                            OldRelationList.Add(carCodeRelation);
                        }
                    }
                }

                CarCodeRelationFileAccessor.Write(Constants.Files.CarCodeRelationFilePath, OldRelationList);
            }
            finally
            {
                Log.MethodEnd();
            }
        }
    }
}
