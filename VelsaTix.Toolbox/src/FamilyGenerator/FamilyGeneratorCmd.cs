/*
 * Creates new structural family types from template families chosen by profile type and category.
 * subExecute shows a dialog and reads a semicolon-separated mapping table into m_mappingTable. For
 * each selected category and material it finds or loads the template family, giving it a unique
 * name. It then opens the family document, adds a type with the user's dimensions, comment,
 * description and offsets, and loads the family back into the project. Finally it deletes the
 * template's original symbol, sets the material on the new one and, for beams and columns,
 * attaches an AQUA entity. readMappingFile must run before getTemplateFileName, because the lookup
 * reads the shared table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using BrareRio;
using BrareRio.UI.Qt;
using BrareRio.Utils;
using BrareRio.DBUtils;
using Result = Autodesk.Revit.UI.Result;
using Transaction = Autodesk.Revit.DB.Transaction;
using Units = BrareRio.Utils.Units;

namespace VelsaTix.Toolbox.FamilyGenerator
{
    /// <summary>
    /// Manual transaction mode: every change to the project or to the family document is wrapped in
    /// a Transaction opened by the command itself.
    /// </summary>
    [Transaction( TransactionMode.Manual )]
    [Regeneration( RegenerationOption.Manual )]
    public class FamilyGeneratorCmd : ExternalCommandBase
    {
        #region Protected Functions

        /// <summary>
        /// Works through the dialog's category map one entry at a time. A failure for one category
        /// logs the error, may show a message, and continues with the next entry, so earlier
        /// categories keep their results.
        /// </summary>
        protected override Result subExecute( ExternalCommandData revit, ref string message, ElementSet elements )
        {
            ResourceProvider resProvider = ResourceMgr.instance().getProvider();

            //Get Dialog
            NewSectionDialog sectionDlg = new NewSectionDialog();
            // Rejecting the dialog returns Cancelled before any file is read or any transaction is
            // started.
            if ( sectionDlg.exec() == BrareRio.UI.Qt.Result.Rejected )
                return Result.Cancelled;

            string profileType = sectionDlg.getType();
            // The trimmed value is compared exactly against the first column of the mapping table,
            // so surrounding whitespace from the dialog would otherwise prevent any row from
            // matching.
            profileType = profileType.Trim();

            // The table is read once per run, before any family is touched, so a missing or
            // malformed file aborts the command without leaving partial changes.
            bool readFile = readMappingFile( profileType );
            if ( readFile == false )
            {
                MessageBox.critical( resProvider.GetString( "ERROR" ), resProvider.GetString( "TEMPLATE_MAPPING_FILE_ERROR_TEXT" ) );
                return Result.Failed;
            }

            // Each key is a category scope and its value the chosen material. The value may be
            // null, which leaves the material unset and omits the material part of the type name
            // and description.
            Dictionary<CategoryScope, Material> selectedCategoryMap = sectionDlg.getCategoryMap();
            Debug.rvt_assert( selectedCategoryMap != null );
            if ( selectedCategoryMap == null )
                return Result.Failed;

            foreach ( KeyValuePair<CategoryScope, Material> kvp in selectedCategoryMap )
            {
                CategoryScope categoryScope = kvp.Key;
                Material material = kvp.Value;

                string originalFamilyName;

                //Load family template
                Family templateFamily = null;
                // Finding or loading the template, and possibly renaming it, changes the project,
                // so it needs its own committed transaction before the family document can be
                // opened.
                using ( Transaction tFamilyLoad = new Transaction( RevitDocument ) )
                {
                    tFamilyLoad.Start( "Loading template family" );
                    templateFamily = getTemplateFamily( categoryScope, profileType, sectionDlg.getFlags(), out originalFamilyName );
                    tFamilyLoad.Commit();
                }
                if ( templateFamily == null )
                {
                    Debug.rvt_assert( false );
                    continue;
                }

                //Open template file
                FamilyDocumentManager familyDocMgr = new FamilyDocumentManager();
                // The opened family document is always closed with Close(false). Edits reach the
                // project through loadFamily, not by saving the document.
                Document templateDoc = familyDocMgr.editFamily( RevitDocument, templateFamily );
                if ( templateDoc == null )
                {
                    Debug.rvt_assert( false );
                    continue;
                }
                Debug.rvt_assert( templateDoc.IsFamilyDocument == true );

                //Create new family type
                string familyTypeName = sectionDlg.getTitle();
                // With an empty title no type is created and the family document is closed, so the
                // template family stays loaded and unchanged.
                if ( !string.IsNullOrWhiteSpace( familyTypeName ) )
                {
                    // The type name is the dialog title plus the material name, e.g. title "T1"
                    // with a material named "M1" gives "T1 M1". The plain title is what
                    // createNewFamilyType stores as the type comment.
                    string tName = familyTypeName;
                    if ( material != null )
                        tName += " " + material.Name;

                    using ( Transaction t = new Transaction( templateDoc ) )
                    {
                        t.Start( "Family Type Creation" );

                        // This comparison is case-sensitive. When an existing type matches, no new
                        // type is created and the dimensions, comment and offsets are not applied
                        // again.
                        bool tNameExists = false;
                        foreach ( FamilyType familyType in templateDoc.FamilyManager.Types )
                        {
                            if ( familyType.Name == tName )
                            {
                                tNameExists = true;
                                templateDoc.FamilyManager.CurrentType = familyType; //needed, otherwise setting material fails
                                break;
                            }
                        }

                        // If name already exists, we don't need to create a new type
                        if ( !tNameExists )
                        {
                            string typeDescription = getTypeDescription( categoryScope, material );
                            // Runs inside transaction t. A null result means dimensions could not
                            // be applied, and the type is discarded by the rollback below.
                            FamilyType newFamilyType = createNewFamilyType( templateDoc, tName, familyTypeName, typeDescription, sectionDlg.getUserDimensionsMap(), sectionDlg.getReferencePointOffset() );
                            if ( newFamilyType == null )
                            {
                                Debug.rvt_assert( false );
                                Application.instance().logError( "Setting family type parameter failed." );
                                MessageBox.critical( resProvider.GetString( "ERROR" ), resProvider.GetString( "FAMILY_TYPE_CREATION_FAILED" ) );
                                // Rolling back before closing discards the half-built type. The
                                // continue then leaves the using block and skips loading this
                                // category into the project.
                                t.RollBack();
                                templateDoc.Close( false );
                                continue; //go on to the next structure
                            }
                        }

                        // A commit can still fail after all parameters were set. In that case the
                        // document is closed unchanged and nothing is loaded back.
                        TransactionStatus tStatus = t.Commit();
                        if ( tStatus != TransactionStatus.Committed )
                        {
                            Debug.rvt_assert( false );
                            Application.instance().logError( "Transaction failed" );
                            MessageBox.critical( resProvider.GetString( "ERROR" ), resProvider.GetString( "FAMILY_TYPE_CREATION_FAILED" ) );
                            templateDoc.Close( false );
                            continue; //go on to the next structure
                        }
                    }

                    //Load family template
                    templateFamily = familyDocMgr.loadFamily( RevitDocument, templateDoc );
                    // The family document is closed right after the load attempt, whether or not
                    // loadFamily returned a family, so a failed load does not leave it open.
                    bool success = templateDoc.Close( false );
                    if ( !success )
                    {
                        Debug.rvt_assert( false );
                        Application.instance().logError( "Failed to close temporary template file." );
                    }

                    //Check if family could be loaded
                    if ( templateFamily == null )
                    {
                        Debug.rvt_assert( false );
                        Application.instance().logError( "Failed to load template family into project." );
                        MessageBox.critical( resProvider.GetString( "ERROR" ), resProvider.GetString( "FAMILY_TYPE_CREATION_FAILED" ) );
                        continue; //go on to the next structure
                    }

                    //Modify symbol
                    using ( Transaction tModifySymbol = new Transaction( RevitDocument ) )
                    {
                        // Deleting the old symbol and editing the new one happen in a single
                        // project transaction, committed at the end of this block.
                        tModifySymbol.Start( "Modifying symbol" );

                        //Delete old symbol
                        foreach ( FamilySymbol symbol in templateFamily.Symbols )
                        {
                            // originalFamilyName comes from getTemplateFamily. It is the template
                            // file's family name when the family was freshly loaded, and the
                            // unique family name when the family was already in the project. The
                            // comparison ignores case, and only the first matching symbol is
                            // deleted.
                            if ( symbol.Name.ToLower() == originalFamilyName.ToLower() )
                            {
                                //Delete symbol
                                ICollection<ElementId> deletedIds = RevitDocument.Delete( symbol.Id );
                                Debug.rvt_assert( deletedIds.Count > 0 );
                                break;
                            }
                        }

                        //Get new symbol
                        FamilySymbol newSymbol = null;
                        // After loadFamily, the type created in the family document appears as a
                        // symbol named tName. It is looked up without regard to case.
                        foreach ( FamilySymbol symbol in templateFamily.Symbols )
                        {
                            if ( symbol.Name.ToLower() == tName.ToLower() )
                            {
                                newSymbol = symbol;
                                break;
                            }
                        }

                        Debug.rvt_assert( newSymbol != null );
                        if ( newSymbol != null )
                        {
                            //Set material
                            setSymbolMaterial( categoryScope, material, newSymbol );

                            //Set aqua profile type
                            if ( categoryScope == CategoryScope.CS_Beam ||
                                 categoryScope == CategoryScope.CS_Column )
                            {
                                try
                                {
                                    // Only beams and columns get the extensible-storage entity. It
                                    // holds the schema version and the dialog's AQUA string. Any
                                    // exception is logged, and the material already set stays in
                                    // place.
                                    Autodesk.Revit.DB.ExtensibleStorage.Schema schema = SchemaProvider.instance().getSchema( SchemaProvider.Schema.BimtoolsAquaDat );

                                    Autodesk.Revit.DB.ExtensibleStorage.Entity entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity( schema );
                                    entity.Set<int>( "Version", AQUA_PARAM_VERSION );
                                    entity.Set<string>( "DatString", sectionDlg.getAquaString() );
                                    newSymbol.SetEntity( entity );
                                    Application.instance().logMessage( string.Format( "Attached AQUA information version {0} to symbol: {1}", AQUA_PARAM_VERSION, sectionDlg.getAquaString() ) );
                                }
                                catch ( Exception exc )
                                {
                                    Debug.rvt_assert( false );
                                    Application.instance().logError( "Failed to set AQUA dat entity.", exc );
                                }
                            }
                        }

                        // The commit covers the deletion, the material and the entity together.
                        tModifySymbol.Commit();
                    }
                }
                else
                {
                    // Without a title nothing was changed in the family document, so it is only
                    // closed.
                    templateDoc.Close( false );
                }
            }

            // Succeeded is returned even if some categories were skipped along the way. Those
            // failures appear only in the log and in message boxes.
            return Result.Succeeded;
        }

        #endregion
        #region Private Functions

        /// <summary>
        /// Resolves the template file through the mapping table and the category folder, copies it
        /// into the temp folder and loads the copy. Returns null after logging and showing a
        /// message when the file name is empty, the file is missing or an exception occurs.
        /// </summary>
        private Family loadTemplateFamily( CategoryScope categoryScope, string profileType, int sectionFlags )
        {
            Debug.rvt_assert( !string.IsNullOrEmpty( profileType ) );
            if ( string.IsNullOrEmpty( profileType ) )
                return null;

            ResourceProvider resProvider = ResourceMgr.instance().getProvider();

            profileType = profileType.Trim();
            // An empty result means no row's first column equals the profile type, or the column
            // index fell outside the table.
            string templateFileName = getTemplateFileName( categoryScope, profileType, sectionFlags );
            if ( string.IsNullOrWhiteSpace( templateFileName ) )
            {
                Debug.rvt_assert( false );
                Application.instance().logError(
                    string.Format( "No family template found for profile {0}.", profileType ) );
                MessageBox.critical( resProvider.GetString( "ERROR" ),
                        string.Format( resProvider.GetString( "TEMPLATE_NOT_FOUND" ), profileType ) );
                return null;
            }

            string templateFilePath = Plugin.instance().getFamilyTemplatePath();
            templateFilePath = Path.Combine( templateFilePath, getTemplateFolderName( categoryScope ) );
            templateFilePath = Path.Combine( templateFilePath, templateFileName );
            if ( !File.Exists( templateFilePath ) )
            {
                Debug.rvt_assert( false );
                Application.instance().logError(
                    string.Format( "The template file {0} does not exist.", templateFilePath ) );
                MessageBox.critical( resProvider.GetString( "ERROR" ),
                        string.Format( resProvider.GetString( "TEMPLATE_FILE_NOT_FOUND" ), templateFilePath ) );
                return null;
            }

            try
            {
                //Make temp copy
                string tmpFile = Path.Combine( Path.GetTempPath(), templateFileName );
                // The attribute of an existing temp copy is reset so File.Copy can overwrite it
                // even if it is read-only.
                if ( File.Exists( tmpFile ) )
                    File.SetAttributes( tmpFile, FileAttributes.Normal );
                File.Copy( templateFilePath, tmpFile, true );
                // Reset again after copying, because the copy can carry the source file's
                // read-only attribute.
                File.SetAttributes( tmpFile, FileAttributes.Normal );

                //Open temp file
                FamilyDocumentManager familyDocMgr = new FamilyDocumentManager();
                // Loading from the temp copy means the file under the template path is never
                // opened directly.
                Family f = familyDocMgr.loadFamily( RevitDocument, tmpFile );
                return f;
            }
            catch ( Exception exc )
            {
                Debug.rvt_assert( false );
                Application.instance().logError( "Exception while loading template file.", exc );
                MessageBox.critical( resProvider.GetString( "ERROR" ),
                        string.Format( resProvider.GetString( "TEMPLATE_OPEN_FAILED" ), templateFilePath ) );
                return null;
            }
        }

        /// <summary>
        /// Each row holds the profile type in column 0, followed by groups of four file names
        /// (beam, column, detail, profile), one group per section-flag value. The first row whose
        /// column 0 matches exactly decides the result. Returns "" when no row matches or the index
        /// is out of range.
        /// </summary>
        private string getTemplateFileName( CategoryScope categoryScope, string profileType, int sectionFlags )
        {
            profileType = profileType.Trim();

            string templateFileName = "";
            int rowLength = 4; //= number of different categories
            int templateFileNameColumnIdx = -1;

            foreach ( DataRow data in m_mappingTable.Rows )
            {
                if ( profileType == ( string )data[ 0 ] )
                {
                    switch ( categoryScope )
                    {
                        case CategoryScope.CS_Beam:
                            // Example: sectionFlags 1 for a beam gives 1 + 1*4 = 5, the first
                            // column of the second group. A column with flags 0 gives 2.
                            templateFileNameColumnIdx = 1 + sectionFlags * rowLength;
                            break;

                        case CategoryScope.CS_Column:
                            templateFileNameColumnIdx = 2 + sectionFlags * rowLength;
                            break;

                        case CategoryScope.CS_Detail:
                            templateFileNameColumnIdx = 3 + sectionFlags * rowLength;
                            break;

                        case CategoryScope.CS_Profile:
                            templateFileNameColumnIdx = 4 + sectionFlags * rowLength;
                            break;

                        default:
                            throw new Exception( "Unhandled CategoryScope." );
                    }
                    // The bounds check also guards against a sectionFlags value that points past
                    // the last group. In that case the loop stops and "" is returned.
                    Debug.rvt_assert( templateFileNameColumnIdx >= 1 && templateFileNameColumnIdx < m_mappingTable.Columns.Count );
                    if ( templateFileNameColumnIdx < 1 || templateFileNameColumnIdx >= m_mappingTable.Columns.Count )
                        break;

                    // The cell is cast directly to string, so the table must hold string values in
                    // these columns.
                    templateFileName = ( string )data[ templateFileNameColumnIdx ];
                    break;
                }
            }

            return templateFileName;
        }

        /// <summary>
        /// Prefers a family already in the project whose name equals the unique name from
        /// getFamilyName. Only when none exists does it load the template file and rename the
        /// family. originalFamilyName tells the caller which symbol name belongs to the template.
        /// </summary>
        private Family getTemplateFamily( CategoryScope categoryScope, string profileType, int sectionFlags, out string originalFamilyName )
        {
            // When a family with this name is already loaded, the out value stays the unique name.
            // That is the symbol name the caller later deletes.
            string uniqueFamilyName = getFamilyName( categoryScope, profileType, sectionFlags );
            originalFamilyName = uniqueFamilyName;

            FilteredElementCollector collector = new FilteredElementCollector( RevitDocument );
            IList<Element> families = collector.OfClass( typeof( Family ) ).ToElements();

            //Try to find already loaded family
            foreach ( Element elem in families )
            {
                // Resolve the name of the loaded family
                if ( elem.Name == uniqueFamilyName )
                    return elem as Family;
            }

            // If this template family was not found, it must be loaded from directory
            // In this case, the name must be changed to its new (unique) name.
            Family templateFamily = loadTemplateFamily( categoryScope, profileType, sectionFlags );
            if ( templateFamily != null )
            {
                // The loaded family's name is captured before renaming, because the caller deletes
                // the symbol that still carries this name. The rename needs the transaction the
                // caller has open.
                originalFamilyName = templateFamily.Name;
                templateFamily.Name = uniqueFamilyName;
            }
            return templateFamily;
        }

        /// <summary>
        /// Get family name that gets additional information like "Beam", "Column", ...
        /// This is necessary because the other information is part of the 
        /// family symbol name and not displayed here.
        /// </summary>
        private string getFamilyName( CategoryScope categoryScope, string profileType, int sectionFlags )
        {
            // Example: sectionFlags 1, profile "X", beam scope gives "½ X Träger"; sectionFlags 0
            // with column scope gives "X Stützen".
            StringBuilder familyName = new StringBuilder();

            // Only bit 0 of sectionFlags affects the name. The full value is still used for the
            // mapping-table column in getTemplateFileName.
            if ( ( sectionFlags & 1 ) == 1 )
                familyName.Append( "½ " );

            familyName.Append( profileType );

            switch ( categoryScope )
            {
                case CategoryScope.CS_Beam:
                    familyName.Append( " Träger" );
                    break;

                case CategoryScope.CS_Column:
                    familyName.Append( " Stützen" );
                    break;

                case CategoryScope.CS_Detail:
                    familyName.Append( " Details" );
                    break;

                case CategoryScope.CS_Profile:
                    familyName.Append( " Profile" );
                    break;

                default:
                    throw new Exception( "Unhandled CategoryScope." );
            }

            return familyName.ToString();
        }

        /// <summary>
        /// Builds the text for the type's Description parameter from the material's structural type
        /// and the category.
        /// </summary>
        private string getTypeDescription( CategoryScope categoryScope, Material material )
        {
            // Details get an empty description, which makes createNewFamilyType skip the
            // Description parameter.
            if ( categoryScope == CategoryScope.CS_Detail )
                return "";

            StringBuilder sb = new StringBuilder();

            //Add material
            if ( material != null )
            {
                var materialType = MaterialHelper.getMaterialType( material );
                // Any material that is not concrete is labelled "Stahl". Example: a column with a
                // concrete material gives "Stahlbeton-Stütze", and a beam with no material gives
                // "Träger".
                if ( materialType == StructuralMaterialType.Concrete )
                {
                    sb.Append( "Stahlbeton" );
                }
                else
                {
                    sb.Append( "Stahl" );
                }
                sb.Append( "-" );
            }

            switch ( categoryScope )
            {
                case CategoryScope.CS_Beam:
                    sb.Append( "Träger" );
                    break;

                case CategoryScope.CS_Column:
                    sb.Append( "Stütze" );
                    break;

                case CategoryScope.CS_Detail:
                    sb.Append( "Detail" );
                    break;

                case CategoryScope.CS_Profile:
                    sb.Append( "Profil" );
                    break;

                default:
                    throw new Exception( "Unhandled CategoryScope." );
            }

            return sb.ToString();
        }

        /// <summary>
        /// Runs inside the caller's open transaction on the family document. Any exception,
        /// including unset dimensions, is caught, logged and turned into null, which the caller
        /// answers with a rollback. Failures on comment, description or offset are only logged and
        /// do not make the result null.
        /// </summary>
        private FamilyType createNewFamilyType( Document templateDoc, string typeName, string typeComment, string typeDescription, Dictionary<string, double> dimensionsMap, UV referencePointOffset )
        {
            try
            {
                FamilyManager familyMgr = templateDoc.FamilyManager;
                FamilyType familyType = familyMgr.NewType( typeName );

                //Set all dimensions
                List<string> setDimensionsList = new List<string>();
                //Sometimes not all dimensions will be set with one call of this external command.
                //Therefore it is tried to set the remaining ones in additional runs if necessary.
                bool anyDimWasSet;
                // Retries in passes. Example: with A, B and C, the first pass sets A and C while B
                // throws; the second pass sets B, and the count reaches 3. A pass that sets
                // nothing ends the loop, which prevents endless retries. Names with no matching
                // parameter count as done and are silently ignored.
                do
                {
                    anyDimWasSet = false;
                    foreach ( KeyValuePair<string, double> kvp in dimensionsMap )
                    {
                        string dimName = kvp.Key;
                        if ( setDimensionsList.Contains( dimName ) )
                            continue;

                        double dimValue = kvp.Value;
                        // Dialog values are passed through Units.m2ft before being written to the
                        // parameter.
                        dimValue = Units.m2ft( dimValue );

                        FamilyParameter tParameter = familyMgr.get_Parameter( dimName );
                        if ( tParameter != null )
                        {
                            try
                            {
                                familyMgr.Set( tParameter, dimValue );
                                anyDimWasSet = true;
                                setDimensionsList.Add( dimName );
                            }
                            catch ( Autodesk.Revit.Exceptions.InvalidOperationException )
                            { }
                        }
                        else
                            setDimensionsList.Add( dimName );
                    }
                } while ( anyDimWasSet == true && setDimensionsList.Count < dimensionsMap.Count );

                // Reached when a pass made no progress. Throwing sends control to the outer catch,
                // so the method returns null.
                if ( setDimensionsList.Count < dimensionsMap.Count )
                {
                    //If setting of dimensions failed, do not continue with the remaining ones.
                    //The transaction will be rolled back.
                    throw new Exception( "Failed to set dimension parameter." );
                }

                //Set Comment/description
                FamilyParameter tCommentParam = familyMgr.get_Parameter( BuiltInParameter.ALL_MODEL_TYPE_COMMENTS );

                // A missing or failing comment parameter is logged but does not stop the type from
                // being created.
                if ( tCommentParam != null )
                {
                    try
                    {
                        familyMgr.Set( tCommentParam, typeComment );
                    }
                    catch ( Exception exc )
                    {
                        Debug.rvt_assert( false );
                        Application.instance().logError( "Failed to set Comment parameter.", exc );
                    }
                }
                else
                {
                    Debug.rvt_assert( false );
                    Application.instance().logError( "Comment parameter does not exist." );
                }

                // Whitespace-only descriptions, such as the one for details, leave the Description
                // parameter untouched.
                if ( !string.IsNullOrWhiteSpace( typeDescription ) )
                {
                    FamilyParameter tDescriptionParam = familyMgr.get_Parameter( BuiltInParameter.ALL_MODEL_DESCRIPTION );

                    if ( tDescriptionParam != null )
                    {
                        try
                        {
                            familyMgr.Set( tDescriptionParam, typeDescription );
                        }
                        catch ( Exception exc )
                        {
                            Debug.rvt_assert( false );
                            Application.instance().logError( "Failed to set Description parameter.", exc );
                        }
                    }
                    else
                    {
                        Debug.rvt_assert( false );
                        Application.instance().logError( "Description parameter does not exist." );
                    }
                }

                //Set coordinate offset if specified
                FamilyParameter yOffsetParam = familyMgr.get_Parameter( "YM" );
                FamilyParameter zOffsetParam = familyMgr.get_Parameter( "ZM" );
                // The offset is written only when both YM and ZM exist and the offset is non-null
                // and non-zero. U goes to YM and V to ZM, each negated after conversion.
                if ( yOffsetParam != null && zOffsetParam != null && referencePointOffset != null && !referencePointOffset.IsZeroLength() )
                {
                    try
                    {
                        //The sign needs to be inverted from UI to here
                        familyMgr.Set( yOffsetParam, -Units.m2ft( referencePointOffset.U ) );
                        familyMgr.Set( zOffsetParam, -Units.m2ft( referencePointOffset.V ) );
                    }
                    catch ( Exception exc )
                    {
                        Debug.rvt_assert( false );
                        Application.instance().logError( "Failed to set reference offset parameter.", exc );
                    }
                }

                // Returned even if comment, description or offset could not be set, since those
                // failures are only logged.
                return familyType;
            }
            catch ( Exception exc )
            {
                Debug.rvt_assert( false );
                Application.instance().logError( "Setting family type parameter failed.", exc );
            }
            // Reached only through the catch above.
            return null;
        }

        /// <summary>
        /// Names the subfolder of the template root for each category. Any other scope throws.
        /// </summary>
        private string getTemplateFolderName( CategoryScope categoryScope )
        {
            switch ( categoryScope )
            {
                case CategoryScope.CS_Beam:
                    return "beams";

                case CategoryScope.CS_Column:
                    return "columns";

                case CategoryScope.CS_Detail:
                    return "details";

                case CategoryScope.CS_Profile:
                    return "profiles";

                default:
                    throw new Exception( "Unhandled CategoryScope." );
            }
        }

        /// <summary>
        /// Returns a two-character prefix for each of the four scopes and throws for any other.
        /// </summary>
        private string getCategoryPrefix( CategoryScope categoryScope )
        {
            switch ( categoryScope )
            {
                case CategoryScope.CS_Beam:
                    return "B_";

                case CategoryScope.CS_Column:
                    return "S_";

                case CategoryScope.CS_Detail:
                    return "D_";

                case CategoryScope.CS_Profile:
                    return "P_";

                default:
                    throw new Exception( "Unhandled CategoryScope." );
            }
        }

        /// <summary>
        /// Fills m_mappingTable from mapping_tables under the template root. Returns false, after
        /// logging, when the file is missing, cannot be parsed or has fewer than two rows.
        /// </summary>
        private bool readMappingFile( string profileType )
        {
            string mappingFileName = "steel_profile_mapping_table.csv";
            string mappingFilePath = Path.Combine( Plugin.instance().getFamilyTemplatePath(), "mapping_tables", mappingFileName );
            if ( !File.Exists( mappingFilePath ) )
            {
                Debug.rvt_assert( false );
                Application.instance().logError( "Section mapping file does not exist." );
                return false;
            }

            // The file is parsed with ';' as the field separator.
            m_mappingTable = SimpleCSVReader.readFile( mappingFilePath, ';' );
            // A null table and a table with at most one row are treated the same way, as an
            // invalid format.
            if ( m_mappingTable == null || m_mappingTable.Rows.Count <= 1 )
            {
                Debug.rvt_assert( false );
                Application.instance().logError( "Section mapping file has invalid format." );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing for a null material. Details store the material in a shared parameter;
        /// every other scope uses the built-in structural material parameter. Exceptions are logged
        /// and not rethrown, so the caller's transaction still commits.
        /// </summary>
        private static void setSymbolMaterial( CategoryScope categoryScope, Material material, FamilySymbol symbol )
        {
            if ( material == null )
                return;

            try
            {
                // The detail scope is the only one that goes through the shared parameter instead
                // of the built-in parameter.
                if ( categoryScope == CategoryScope.CS_Detail )
                {
                    //Get shared parameter from DB
                    SharedParameter parameterHelper = new SharedParameter( symbol.Document, SharedParameter.Parameter.BiMTOOLS_StructuralMaterial );
                    Parameter sharedMaterialParam = parameterHelper.getElementParameter( symbol );

                    Debug.rvt_assert( sharedMaterialParam != null );
                    if ( sharedMaterialParam != null )
                        sharedMaterialParam.Set( material.Id );
                }
                else
                {
                    // Set Material parameter
                    Parameter materialParam = symbol.get_Parameter( BuiltInParameter.STRUCTURAL_MATERIAL_PARAM );
                    Debug.rvt_assert( materialParam != null );
                    if ( materialParam != null )
                        materialParam.Set( material.Id );
                }
            }
            catch ( Exception exc )
            {
                Debug.rvt_assert( false );
                Application.instance().logError( "Failed to set Material parameter.", exc );
            }
        }

        #endregion
        #region Private Members

        /// <summary>
        /// Written by readMappingFile and read by getTemplateFileName. It persists on the command
        /// instance between the two calls, and it is null until the first read.
        /// </summary>
        DataTable m_mappingTable;

        #endregion
        #region Private Constants

        /// <summary>
        /// Written into the entity's "Version" field next to the AQUA string.
        /// </summary>
        private const int AQUA_PARAM_VERSION = 4; //AQUA Version 2011 and higher uses version number 4

        #endregion
    }
}
