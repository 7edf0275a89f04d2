/*
 * Shared file-system types: delegate signatures for delete progress, directory prompts, errors and
 * transfer completion, the ITarget contract for one listed entry, and enums for entry kind, delete
 * answers and the pre-delete check result.
 */
using System;
using Gdk;

namespace ExplorerClientApplication.FileSystem
{
	public delegate void FinishDeleteHandler ();
	public delegate void NextOperationHandler (String name);
	/// <summary>
	/// A handler of this type answers with a DeleteOperation value for the given message, entry
	/// name and path.
	/// </summary>
	public delegate DeleteOperation IsDirHandler (String message,String name,String path);
	public delegate void ExceptionCatch (Exception ex);
	
	public interface ITarget {
		
		String Name {get; set;}
		Boolean Selected {get; set;}
		String Path {get ; set; }
		Gdk.Pixbuf Icon {get;}

        TargetType TType { get; }
        DateTime Creation { get; }
        DateTime Modified { get; }
        Int64 Size { get; }
		String Mime { get; }
		/// <summary>
		/// The Boolean argument is passed through with the wildcard pattern.
		/// </summary>
		void SetSelectByWildcard (string wildcard ,Boolean cond );
		void RenameTo(String FileName);
		String GetStreamType();
		String GetPermission();
		void Edit ();
		void View ();
		String GetFolder ();
		
		void Delete ();
		/// <summary>
		/// Classifies the target as one PrepareToDeleteReturnValue, such as an empty or non-empty
		/// directory, before Delete is called.
		/// </summary>
		PrepareToDeleteReturnValue PrepareToDelete();
	}

	public enum DeleteOperation {
		Yes,
		No,
		NoAll,
		YesAll,
		Cancel,
		Ask
	}
	
	public enum TargetType {
		File ,  // Normal File
        Dir ,  // Directory
        Device ,  // Devices file
        Symbolic ,  // Symbolic file
        Parent ,  // Parent directory
        Root     // Root Directory
	}
	
	public enum PrepareToDeleteReturnValue { 
		IsDirAndEmpty,
		IsDirAndNonEmpty,
		IsFile,
		IsDevice,
		IsRoot,
		IsParent,
		Unknow
	}
	
	/// <summary>
	/// Receives the Gnome.Vfs result code of a finished transfer.
	/// </summary>
	public delegate void FinishedXfer (Gnome.Vfs.Result res);
}
