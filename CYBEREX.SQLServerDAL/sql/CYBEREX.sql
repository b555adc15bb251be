-- Schema of the CYBEREX data layer for SQL Server: the tables of the models and the stored
-- procedures that the data-access classes call.

CREATE TABLE CYBEREX_CtrTag (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TCode nvarchar(50),
    TName nvarchar(50),
    TDesc nvarchar(200),
    ErrInfo nvarchar(200),
    MenuID int
)
GO

CREATE TABLE CYBEREX_CtrTag_Role (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RoleID int,
    CtrTagID int
)
GO

CREATE TABLE CYBEREX_Department (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DName nvarchar(50),
    DDesc nvarchar(200),
    PCode int,
    Enabled bit
)
GO

CREATE TABLE CYBEREX_Menu (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code int,
    MName nvarchar(50),
    MDesc nvarchar(200),
    IsFolder bit,
    PCode int,
    MenuLevel int,
    Url nvarchar(200),
    Display bit,
    OrderNum int,
    IsSystem bit
)
GO

CREATE TABLE CYBEREX_MenuAndLink (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MName nvarchar(50),
    MDesc nvarchar(200),
    PCode int,
    Url nvarchar(200),
    Display bit,
    OrderNum int
)
GO

CREATE TABLE CYBEREX_Role (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RoleName nvarchar(50),
    RoleDesc nvarchar(200)
)
GO

CREATE TABLE CYBEREX_UsersInfo (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID nvarchar(50),
    RealName nvarchar(50),
    UPass nvarchar(50),
    RoleID int,
    CanBeDeleted bit,
    DepartmentID int,
    CreatTime datetime,
    Creator nvarchar(50),
    EditTime datetime,
    Editor nvarchar(50),
    Enabled bit,
    LastLoginIP nvarchar(50),
    LastLoginTime datetime,
    IsLocked bit
)
GO

CREATE PROCEDURE CYBEREX_MenuAndLink_Exists
    @ID int
AS
    IF EXISTS (SELECT 1 FROM CYBEREX_MenuAndLink WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE CYBEREX_MenuAndLink_ADD
    @id int OUTPUT,
    @mname nvarchar(50),
    @mdesc nvarchar(200),
    @PCode int,
    @url nvarchar(200),
    @display bit,
    @ordernum int
AS
    INSERT INTO CYBEREX_MenuAndLink (MName, MDesc, PCode, Url, Display, OrderNum)
    VALUES (@mname, @mdesc, @PCode, @url, @display, @ordernum)
    SET @id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE CYBEREX_MenuAndLink_Update
    @id int,
    @mname nvarchar(50),
    @mdesc nvarchar(200),
    @PCode int,
    @url nvarchar(200),
    @display bit,
    @ordernum int
AS
    UPDATE CYBEREX_MenuAndLink
    SET MName = @mname, MDesc = @mdesc, PCode = @PCode, Url = @url, Display = @display, OrderNum = @ordernum
    WHERE ID = @id
GO

CREATE PROCEDURE CYBEREX_MenuAndLink_Delete
    @ID int
AS
    DELETE FROM CYBEREX_MenuAndLink WHERE ID = @ID
GO

CREATE PROCEDURE CYBEREX_MenuAndLink_GetModel
    @ID int
AS
    SELECT * FROM CYBEREX_MenuAndLink WHERE ID = @ID
GO

-- Page @page (from 1) of @pagesize rows: @collist (all columns when empty) and @OtherTableCollist of @tb
-- joined as @OtherTableAndCondition says, where @condition, ordered by @col, descending when @orderby is
-- 0. @coltype, @selecttype, @minid and @maxid are taken and not used.
CREATE PROCEDURE sp_page_Multi_table
    @tb varchar(50),
    @col varchar(50),
    @coltype int,
    @orderby int,
    @collist varchar(800) = '',
    @selecttype int,
    @pagesize int,
    @page int,
    @minid varchar(50) = '',
    @maxid varchar(50) = '',
    @condition varchar(800) = '',
    @OtherTableCollist varchar(800) = '',
    @OtherTableAndCondition varchar(800) = ''
AS
    DECLARE @skip int = (CASE WHEN @page > 1 THEN @page - 1 ELSE 0 END) * @pagesize
    DECLARE @sql nvarchar(4000) = N'SELECT ' + CASE WHEN ISNULL(@collist, '') = '' THEN '*' ELSE @collist END
        + CASE WHEN ISNULL(@OtherTableCollist, '') = '' THEN '' ELSE N',' + @OtherTableCollist END
        + N' FROM ' + @tb + N' ' + ISNULL(@OtherTableAndCondition, '')
        + CASE WHEN ISNULL(@condition, '') = '' THEN '' ELSE N' WHERE ' + @condition END
        + N' ORDER BY ' + @col + CASE WHEN @orderby = 0 THEN N' DESC' ELSE N' ASC' END
        + N' OFFSET @skip ROWS FETCH NEXT @pagesize ROWS ONLY'
    EXEC sp_executesql @sql, N'@skip int, @pagesize int', @skip, @pagesize
GO

-- sp_page_Multi_table over @tb alone.
CREATE PROCEDURE sp_page
    @tb varchar(50),
    @col varchar(50),
    @coltype int,
    @orderby int,
    @collist varchar(800) = '',
    @selecttype int,
    @pagesize int,
    @page int,
    @minid varchar(50) = '',
    @maxid varchar(50) = '',
    @condition varchar(800) = ''
AS
    EXEC sp_page_Multi_table @tb, @col, @coltype, @orderby, @collist, @selecttype, @pagesize, @page, @minid, @maxid, @condition, '', ''
GO

-- The number of rows of @tablename where @condition, given as the rows-affected count of an insert
-- (DbBase.RecordCount reads it from ExecuteNonQuery), not as a result set.
CREATE PROCEDURE sp_page_count
    @tablename varchar(50),
    @condition varchar(800) = ''
AS
    DECLARE @rows TABLE (n int)
    DECLARE @sql nvarchar(4000) = N'SELECT 1 FROM ' + @tablename
        + CASE WHEN ISNULL(@condition, '') = '' THEN '' ELSE N' WHERE ' + @condition END
    INSERT INTO @rows EXEC (@sql)
GO
