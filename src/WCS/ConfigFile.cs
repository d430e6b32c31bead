 /*
  * Names two file modes: create a new file or append to one.
  */
 using System.Windows.Forms;
 namespace WCS  
 {  
	 public enum ConfigFile  
	 {  
		 newFile,  
		 appendFile  
	 }   
 }
