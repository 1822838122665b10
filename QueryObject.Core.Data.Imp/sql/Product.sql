create table [Product]
(
    p_id uniqueidentifier not null primary key,
    p_name nvarchar(100) not null,
    p_description nvarchar(1000) not null,
    p_unitprice decimal(18,2) not null
);
