-- Stands in for the learning console's database: the seed the LearningConsole stand-in loads at start.
CREATE TABLE Companies (MultiId INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE MultiUsers (MultiUserId INTEGER PRIMARY KEY AUTOINCREMENT, MultiId INTEGER, UserName TEXT UNIQUE, Password TEXT, FirstName TEXT, LastName TEXT, Email TEXT);
CREATE TABLE Sessions (SessionId TEXT PRIMARY KEY, MultiUserId INTEGER);
CREATE TABLE Generic_Configuration (Id INTEGER PRIMARY KEY, Generic_Configuration_Key_Id INTEGER, Generic_Configuration_Table_Id INTEGER, Parent_Id INTEGER, Value TEXT);
CREATE TABLE Products (ProductId INTEGER PRIMARY KEY, MultiId INTEGER, Title TEXT, IconUrl TEXT, ImageUrl TEXT, HTML5Live INTEGER, ScormLaunchUrl TEXT);
CREATE TABLE CustomCourses (CustomCoursesId INTEGER PRIMARY KEY, MultiId INTEGER, Title TEXT, IconUrl TEXT, ImageUrl TEXT, HTML5Live INTEGER, ScormLaunchUrl TEXT);
CREATE TABLE ProductStatus (MultiUserId INTEGER, ProductId INTEGER, CurrentStatus TEXT, PercentageComplete REAL);
CREATE TABLE CustomCourseStatus (MultiUserId INTEGER, CustomCoursesId INTEGER, CurrentStatus TEXT, PercentageComplete REAL);
CREATE TABLE SingleUserStatus (SingleId INTEGER, ProductId INTEGER, CurrentStatus TEXT, PercentageComplete REAL);
CREATE TABLE ProductMedia (MediaId INTEGER PRIMARY KEY, PageId INTEGER, ProductId INTEGER, "Order" INTEGER, FileName TEXT, Seconds INTEGER);
CREATE TABLE Activity (Id INTEGER PRIMARY KEY AUTOINCREMENT, MultiUserId INTEGER, ActionId INTEGER, Description TEXT, Time TEXT);

INSERT INTO Companies VALUES (10, 'Demo Company');
INSERT INTO MultiUsers VALUES (101, 10, 'demo', 'demo123', 'Demo', 'User', 'demo@example.com');
INSERT INTO MultiUsers VALUES (102, 10, 'done', 'done123', 'Dana', 'Done', 'done@example.com');

-- Key 87: one row (the company has categories); key 90: one row a category, "order-productId,productId,...".
INSERT INTO Generic_Configuration VALUES (1, 87, 1, 10, 'true');
INSERT INTO Generic_Configuration VALUES (2, 90, 1, 10, '1-201,202,203');
INSERT INTO Generic_Configuration VALUES (3, 90, 1, 10, '2-301,302,303');
INSERT INTO Generic_Configuration VALUES (4, 90, 1, 10, '3-401,402');

INSERT INTO Products VALUES (201, 10, 'ECL Introduction', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 1, '');
INSERT INTO Products VALUES (202, 10, 'ECL Records and Datasets', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 0, 'scorm/202/index.html');
INSERT INTO Products VALUES (203, 10, 'ECL Functions and Modules', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 1, '');
INSERT INTO Products VALUES (301, 10, 'Thor Spraying Data', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 1, '');
INSERT INTO Products VALUES (302, 10, 'Thor Transformations', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 0, 'scorm/302/index.html');
INSERT INTO Products VALUES (303, 10, 'Thor Job Scheduling', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 0, '');
INSERT INTO Products VALUES (401, 10, 'Roxie Queries', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 1, '');
INSERT INTO Products VALUES (402, 10, 'Roxie Publishing', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 0, 'scorm/402/index.html');
INSERT INTO CustomCourses VALUES (1, 10, 'Company Induction', 'http://media.example/5console/images/share.jpg', 'http://media.example/5console/images/share.jpg', 1, '');

INSERT INTO ProductStatus VALUES (101, 201, 'Pass', 100), (101, 202, 'Part Complete', 45), (101, 203, 'Not Started', 0),
  (101, 301, 'Not Started', 0), (101, 302, 'Fail', 30), (101, 303, 'Not Started', 0), (101, 401, 'Complete', 100), (101, 402, 'Not Started', 0);
INSERT INTO ProductStatus VALUES (102, 201, 'Pass', 100), (102, 202, 'Complete', 100), (102, 203, 'Pass', 100),
  (102, 301, 'Part Complete', 75), (102, 302, 'Fail', 40), (102, 303, 'Not Started', 0), (102, 401, 'Not Started', 0), (102, 402, 'Not Started', 0);
INSERT INTO CustomCourseStatus VALUES (101, 1, 'Not Started', NULL), (102, 1, 'Complete', 100);
INSERT INTO SingleUserStatus VALUES (1, 201, 'Part Complete', 20), (1, 202, 'Not Started', 0);

-- Offline media; the stand-in makes each file at start: an MP4 of Seconds seconds, about 300 KB.
INSERT INTO ProductMedia VALUES (5001, 11, 201, 1, 'ECL_01_Introduction.mp4', 4);
INSERT INTO ProductMedia VALUES (5002, 12, 202, 1, 'ECL_02_Records.mp4', 4);
INSERT INTO ProductMedia VALUES (5003, 13, 202, 2, 'ECL_02_Datasets.mp4', 5);
INSERT INTO ProductMedia VALUES (5004, 14, 203, 1, 'ECL_03_Functions.mp4', 4);
INSERT INTO ProductMedia VALUES (5005, 15, 203, 2, 'ECL_03_Modules.mp4', 5);
INSERT INTO ProductMedia VALUES (5006, 16, 203, 3, 'ECL_03_Macros.mp4', 6);
INSERT INTO ProductMedia VALUES (5007, 17, 301, 1, 'THOR_01_Spraying.mp4', 4);
