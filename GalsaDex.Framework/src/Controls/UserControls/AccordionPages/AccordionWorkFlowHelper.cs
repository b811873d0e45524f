/*
 * Builds a save-path template for the accordion wizard by joining three parts: a folder, a file
 * name and an extension. Each part comes from one wizard page and may contain square-bracket tags
 * such as [OriginalFolderPath] in place of per-image values.
 */
using System;
using GalsaDex.Framework.IO;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
    public class AccordionWorkFlowHelper
    {
        public static string MakeSavePath(SelectFolderPathPage folderPage, SelectFileNamePage filenamePage, SelectImageFormatPage formatPage)
        {
            // The three parts are joined with nothing between them. For example, a custom folder,
            // the simple name "photo" and number renaming give the SafePath result +
            // "photo[ImageNumberPadded][OriginalFileExt]".
            return MakeFolderPath(folderPage) + MakeFilename(filenamePage) + MakeFileExtension(formatPage);
        }

        private static string MakeFolderPath(SelectFolderPathPage folderPage)
        {
            if (folderPage.IsCustomFolderPath)
            {
                String path = FileUtils.SafePath(folderPage.CustomFolderPath);
                // The subfolder tag goes after the custom root, so each image's relative subfolder
                // is kept under the new location.
                if (folderPage.MaintainFolderStructure)
                {
                    path += "[OriginalSubFolderPath]";
                }
                return path;
            }
            else
            {
                return "[OriginalFolderPath]";
            }
        }

        private static string MakeFilename(SelectFileNamePage filenamePage)
        {
            // In simple mode, keeping the original name wins over renaming with a number, and a
            // suffix is used only if neither is chosen. Outside simple mode the original name is
            // always used.
            if (filenamePage.UseSimpleSettings)
            {
                if (filenamePage.KeepOriginalFilename)
                {
                    return "[OriginalFilenameNoExt]";
                }
                else if (filenamePage.RenameImagesWithNumber)
                {
                    // For example, "holiday" becomes "holiday[ImageNumberPadded]", so each image
                    // is told apart by its padded number.
                    return filenamePage.SimpleFileName + "[ImageNumberPadded]";
                }
                else
                {
                    // For example, a suffix of "_small" gives "[OriginalFilenameNoExt]_small".
                    return "[OriginalFilenameNoExt]" + filenamePage.SimpleSuffix;
                }
            }
            else
                return "[OriginalFilenameNoExt]";
        }

        private static string MakeFileExtension(SelectImageFormatPage formatPage)
        {
            return "[OriginalFileExt]";
        }
    }
}
