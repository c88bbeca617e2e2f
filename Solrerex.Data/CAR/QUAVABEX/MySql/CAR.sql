-- Schema of CARDAL / BLL.Course (MySQL or MariaDB), run inside the CAR database
CREATE TABLE tCRecitations (
  RID        int AUTO_INCREMENT PRIMARY KEY,
  Recitation varchar(1000),
  CreateDate datetime,
  ModifyDate datetime
) DEFAULT CHARSET=utf8mb4;
CREATE TABLE tDBVersion (
  DBVersion varchar(5)
) DEFAULT CHARSET=utf8mb4;
