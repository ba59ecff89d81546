namespace QualeLia.AdditionalTools { public class CKT_KinSolver {} public class CKT_IPOMatrix {} public class CKT_KinResult {} }
